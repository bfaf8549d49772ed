/*
 * Passes a click on an item entry to whichever package tab is assigned. The fields are checked in
 * a fixed order: items, flower, furniture, tool, then food. Only the first non-null tab receives
 * the selection, and if none is assigned the click does nothing.
 */
using UnityEngine;

public class UIPackageItemSelectEvent : MonoBehaviour {
	public NewUITabItems uiTabItems;
	public NewUITabFlower uiTabFlower;
	public NewUITabFurniture uiTabFurniture;
	public NewUITabTool uiTabtool;
	public NewUITabFood uiTabFood;
	
	public NewUIItemPackageEntry itemEntry;
	
	void ButtonClick(GameObject go){
		if (uiTabItems != null){
			uiTabItems.SetSelect(itemEntry);
		}
		else if (uiTabFlower != null){
			uiTabFlower.SetSelect(itemEntry);
		}
		else if (uiTabFurniture != null){
			uiTabFurniture.SetSelect(itemEntry);
		}
		else if (uiTabtool != null){
			uiTabtool.SetSelect(itemEntry);
		}
		else if (uiTabFood != null){
			uiTabFood.SetSelect(itemEntry);
		}
	}

	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ButtonClick;
	}
}
