/*
 * Selects the tab at tabIndex in the tab holder when this object is clicked.
 */
using UnityEngine;

public class UIPackageTabButtonEvent : MonoBehaviour {
	public NewUITabHolder uiTabHolder;
	public int tabIndex;
	
	void ButtonClick(GameObject go){
		uiTabHolder.SetSelect(tabIndex);
	}

	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ButtonClick;
	}
}
