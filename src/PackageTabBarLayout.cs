/*
 * When the UI root's manual height is 720, Start scales initOffset by the screen's aspect relative
 * to 1280×720. It then moves bar 5 to bar 4's position, moves bar 4 to bar 3's old position and
 * hides bar 3, so bars needs at least six entries.
 */
using UnityEngine;

public class PackageTabBarLayout : MonoBehaviour {
    public UIRoot uiRoot;
    public Transform[] trTab;
    public  int initOffset;

    private float offset;
    public GameObject [] bars;
    // Use this for initialization
    void Start () {
        if(uiRoot.manualHeight == 720)
        {
            offset = Screen.width/1280.0f *
                720.0f/Screen.height * initOffset;
        }
        else
        {
            offset = initOffset;
        }

        Vector3 position = bars[3].transform.position;
        bars[5].transform.position = bars[4].transform.position;
        bars[4].transform.position = position;
       bars[3].SetActive(false);
    
       
    }

}
