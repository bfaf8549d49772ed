/*
 * Click handler for an armor type slot: it takes the NewUIItemPackageEntry from its parent at
 * Start and passes it to NewUITabEquip.SelectArmorType on each click.
 */
using UnityEngine;

public class UIEquipTypeSelectEvent : MonoBehaviour {

	private NewUIItemPackageEntry itemEntry;
	public NewUITabEquip uiTabEquip;
	
	// Use this for initialization
	void Start () {
		itemEntry = transform.parent.GetComponent<NewUIItemPackageEntry>();
		
		GetComponent<UIEventListener>().onClick = ButtonClick;
	}
	
	private void ButtonClick(GameObject go) {
		uiTabEquip.SelectArmorType(itemEntry);
	}
}
