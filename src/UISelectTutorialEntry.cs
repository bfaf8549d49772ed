/*
 * Tutorial list row that shows a world name. On click, registered in Start, it calls the tutorial
 * select screen's EnterTutorialToTwo and plays the button sound. Show and Hide toggle its object.
 */
using UnityEngine;

public class UISelectTutorialEntry : MonoBehaviour {

	public UILabel nameLabel;
	public UITutorialSelect uiTutorialSelect;



	private void ButtonClick(GameObject go){
        uiTutorialSelect.EnterTutorialToTwo();
		MonoInstance<ButtonSoundController>.instance.Play();
	}

	public void Hide(){
		NGUITools.SetActive(gameObject,false);
	}

	public void SetInfo(WorldInfo worldInfo){
		nameLabel.text = worldInfo.name.ToString();

	}

	public void Show(){
		NGUITools.SetActive(gameObject,true);
	}

	// Use this for initialization
	void Start () {
		GetComponent<UIEventListener>().onClick = ButtonClick;
	}
}
