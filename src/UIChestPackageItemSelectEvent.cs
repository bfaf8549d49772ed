/*
 * Click handler on an item's icon: it takes the NewUIItemPackageEntry from its parent at Start and
 * passes it to UIChestPackage.SetSelect on each click.
 */
using UnityEngine;

public class UIChestPackageItemSelectEvent : MonoBehaviour {

	public UIChestPackage uiChestPackage;
	public NewUIItemPackageEntry itemEntry;

	void Start () {
		itemEntry = transform.parent.GetComponent<NewUIItemPackageEntry>();
		
		GetComponent<UIEventListener>().onClick = ButtonClick;
	}
	
	private void ButtonClick(GameObject go) {
		uiChestPackage.SetSelect(itemEntry);
	}
}
