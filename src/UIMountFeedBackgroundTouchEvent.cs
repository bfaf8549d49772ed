/*
 * Closes the mount feeding dialog when the background is clicked, except during the tutorial while
 * the mount tab forbids feeding.
 */
using UnityEngine;

public class UIMountFeedBackgroundTouchEvent : MonoBehaviour {
	public NewUITabMount uiMount;
	
	void ScreenClick(GameObject go){
		if (!MonoInstance<World>.instance.isTutorial || 
			!uiMount.forbidFeed)
		uiMount.HideDialogFeed();
	}

	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ScreenClick;
	}
}
