/*
 * Hides the converter's fuel dialog when its background is clicked, except during the tutorial
 * while forbidFuel is set.
 */
using UnityEngine;

public class UIConverterFuelBackgroundTouchEvent : MonoBehaviour {

	public NewUIConverter uiConverter;

	// Use this for initialization
	void Start () {
		GetComponent<UIEventListener>().onClick = ScreenClick;
	}
	
	private void ScreenClick(GameObject go) {
		if(!World.instance.isTutorial || !uiConverter.forbidFuel) {
			uiConverter.HideDialogFuel();
		}
	}
}
