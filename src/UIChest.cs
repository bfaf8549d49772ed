/*
 * Opens the chest screen with the chest's items beside the player's package and remembers the
 * chunk the chest belongs to. After a swap, the package panels call SetCurrentChunkDirt so that
 * chunk's isBlockDirty flag is set.
 */
using UnityEngine;

public class UIChest : MonoBehaviour {

	public UIChestPackage uiChestPackage;
	public UIChestPackage uiChestPlayerPackage;
	
	public GameObject buttonMask;
	public UISprite imgClose;
	
	private Chunk chunk;
	
	public void Hide() {
		NGUITools.SetActive(gameObject, false);
	}
	
	public void Show(ItemPackage itemPackage, Chunk chunk) {
		NGUITools.SetActive(gameObject, true);
		
		this.chunk = chunk;
		
		// Outside the tutorial the button mask is turned off; in the tutorial it stays, and both
		// scroll views are locked instead.
		if(!World.instance.isTutorial) {
			buttonMask.active = false;
		} else {
			uiChestPackage.itemScrollView.enabled = false;
			uiChestPlayerPackage.itemScrollView.enabled = false;
		}
		
		// The panels are filled only when both the player's package and the chest package exist.
		if(World.instance.itemPackage != null && itemPackage != null) {
			uiChestPlayerPackage.Show(World.instance.itemPackage);
			uiChestPackage.Show(itemPackage);
		}
	}
	
	public void SetCurrentChunkDirt() {
		if(chunk != null) {
			chunk.isBlockDirty = true;
		}
	}
}
