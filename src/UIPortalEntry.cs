/*
 * One row in the portal list. ResetPortal stores the portal-list index and name, picks the
 * background sprite and activates the row, and a click passes the row to UIPortal.SetSelect.
 * SetDepthUp and ResetDepth shift both widgets' depth by 21 in opposite directions.
 */
using UnityEngine;

public class UIPortalEntry : MonoBehaviour {
	public UILabel portalName;
	public UIPortal uiPortal;
	public UISprite imgBackground;
	
	public string normalSpriteName;
	public string selectedSpriteName;
	public string inactiveSpriteName;
	
	public bool isActived;
	
	public int index;

	
	void ButtonClick(GameObject go){
		uiPortal.SetSelect(this);
	}
	
	public void Hide(){
		NGUITools.SetActive(gameObject, false);
	}

	public void ResetDepth(){
		portalName.depth -=21;
		imgBackground.depth -= 21;
	}
	
	public void ResetPortal(int index, string name, bool isActived, bool isSelected){
		this.index = index;
		portalName.text = name;
		this.isActived = isActived;
		// The inactive state overrides selection, so an inactive row shows the inactive sprite
		// even when it is selected.
		if (!isActived){
			imgBackground.spriteName = inactiveSpriteName;
		}
		else if (isSelected){
			imgBackground.spriteName = selectedSpriteName;
		}
		else {
			imgBackground.spriteName = normalSpriteName;
		}
		
		if (!gameObject.active){
			NGUITools.SetActive(gameObject, true);
		}
	}

	public void SetDepthUp(){
		portalName.depth += 21;
		imgBackground.depth += 21;
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ButtonClick;
	}
}
