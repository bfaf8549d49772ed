/*
 * Forwards a click to the mount tab's add-feed handler, passing the item entry found on this
 * object's parent during Start.
 */
using UnityEngine;

public class UIMountFeedSelectEvent : MonoBehaviour {
	public NewUITabMount uiMount;
	
	private NewUIItemPackageEntry itemEntry;
	
	void ButtonClick(GameObject go){
		uiMount.HandleAddFeedEvent(itemEntry);
	}

	// Use this for initialization
	void Start () {
		itemEntry = transform.parent.GetComponent<NewUIItemPackageEntry>();
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ButtonClick;
	}
	
	
}
