/*
 * Click handler for a fuel item: it takes the NewUIItemPackageEntry from its parent at Start and
 * passes it to NewUIConverter.HandleAddFuelEvent on each click.
 */
using UnityEngine;

public class UIConverterFuelSelectEvent : MonoBehaviour {

	private NewUIItemPackageEntry itemEntry;
	public NewUIConverter uiConverter;
	
	// Use this for initialization
	void Start () {
		itemEntry = transform.parent.GetComponent<NewUIItemPackageEntry>();
		
		GetComponent<UIEventListener>().onClick = ButtonClick;
	}
	
	private void ButtonClick(GameObject go) {
		uiConverter.HandleAddFuelEvent(itemEntry);
	}
}
