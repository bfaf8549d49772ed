/*
 * Click handler for a converter queue slot: it takes the NewUIItemConverterEntry from its parent
 * at Start and passes it to NewUIConverter.HandleConverterQueueSelectEvent on each click.
 */
using UnityEngine;

public class UIConverterQueueSelectButtonEvent : MonoBehaviour {

	private NewUIItemConverterEntry itemEntry;
	
	public NewUIConverter uiConverter;

	// Use this for initialization
	void Start () {
		itemEntry = transform.parent.GetComponent<NewUIItemConverterEntry>();
		
		GetComponent<UIEventListener>().onClick = ButtonClick;
	}
	
	private void ButtonClick(GameObject go) {
		uiConverter.HandleConverterQueueSelectEvent(itemEntry);
	}
}
