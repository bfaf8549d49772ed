/*
 * Switches the portal window to this button's portal type when clicked.
 */
using UnityEngine;

public class UIPortalSwitchTabEvent : MonoBehaviour {
	public UIPortal uiPortal;
	
	public PortalType type;
	
	void ButtonClick(GameObject go){
		uiPortal.SwitchTab(type);
	}

	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ButtonClick;
	}
}
