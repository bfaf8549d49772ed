/*
 * A page button of the mount tab. A click asks the tab to select this button's index, and the
 * public setters let callers toggle the check mark, swap between lock and normal icons, and
 * enlarge the button while it is selected.
 */
using UnityEngine;

public class UIMountPageButtonEvent : MonoBehaviour {
	public NewUITabMount uiMount;
	
	public int index;
	public UISprite icon;
	public UISprite imgCheck;
	
	public string lockSpriteName;
	public string normalSpriteaName;
	
	void ButtonClick(GameObject go){
		uiMount.SetSelect(index);
	}
	
	public void SetChecked(){
		imgCheck.enabled = true;
	}
	
	public void SetLock(){
		icon.spriteName = lockSpriteName;
	}
	
	public void SetSelected(){
		// A selected button is drawn at 1.2 times its width and height. SetUnselected restores
		// scale 1.
		transform.localScale = new Vector3(1.2f, 1.2f, 1f);
	}
	
	public void SetUnchecked(){
		imgCheck.enabled = false;
	}
	
	public void SetUnlock(){
		icon.spriteName = normalSpriteaName;
	}
	
	public void SetUnselected(){
		transform.localScale = Vector3.one;
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ButtonClick;
	}
}
