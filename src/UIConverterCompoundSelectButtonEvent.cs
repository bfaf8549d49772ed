/*
 * Click handler for a converter recipe button: it takes the NewUIItemCraftEntry from its parent at
 * Start and passes it to NewUIConverter.HandleCompoundSelectEvent on each click.
 */
using UnityEngine;

public class UIConverterCompoundSelectButtonEvent : MonoBehaviour {

	private NewUIItemCraftEntry itemEntry;
	
	public NewUIConverter uiConverter;

	// Use this for initialization
	void Start () {
		itemEntry = transform.parent.GetComponent<NewUIItemCraftEntry>();
		GetComponent<UIEventListener>().onClick = ButtonClick;
	}
	
	private void ButtonClick(GameObject go) {
		uiConverter.HandleCompoundSelectEvent(itemEntry);
	}
}
