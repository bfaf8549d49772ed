/*
 * Click handler for a crafting entry's button: it takes the NewUIItemCraftEntry from its parent at
 * Start and passes it to NewUITabCrafting.SetSelectItem on each click.
 */
using UnityEngine;

public class UICompoundSelectButtonEvent : MonoBehaviour {

	public NewUITabCrafting uiTabCrafting;
	
	private NewUIItemCraftEntry itemEntry;
	
	// Use this for initialization
	void Start () {
		itemEntry = transform.parent.GetComponent<NewUIItemCraftEntry>();
		
		GetComponent<UIEventListener>().onClick = ButtonClick;
	}
	
	private void ButtonClick(GameObject go) {
		uiTabCrafting.SetSelectItem(itemEntry);
	}
}
