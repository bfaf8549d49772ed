/*
 * Shows one side of the chest screen, either the chest or the player's package, as a grid of entry
 * widgets and swaps items with otherPackage. Show stores the ItemPackage, grows the widget array
 * to its capacity, then clears the selection and redraws. Clicks arrive through SetSelect. When
 * both sides hold a selection, their entries are exchanged, the player's counts are adjusted and
 * both sides are redrawn. Finally the chest's chunk is marked dirty.
 */
using UnityEngine;

public class UIChestPackage : MonoBehaviour {
	public UIChest uiChest;
	public UIChestPackage otherPackage;
	public Transform firstItemPos;
	public Vector2 itemPosOffset;
	
	public GameObject prefabItem;
	public UIScrollView itemScrollView;
	
	public GameObject buttonMask;
	
	public NewUIItemPackageEntry[] itemEntrys;
	
	private ItemPackage itemPackage;
	private bool hasInstanceItem = false;
	
	/// <summary>
	/// -1 means nothing is selected; the other side reads this field to decide whether a swap can
	/// happen.
	/// </summary>
	public int currentSelect = -1;
	
	/// <summary>
	/// Number of entries per grid row, used by SetItemPos.
	/// </summary>
	public int itemCountX = 10;
	
	public void RefreshPackage() {
		// Indexes itemEntrys up to currentCapacity, so InstanceItems must have grown the array
		// first. Empty slots and items without an icon name are hidden and lose the selection; the
		// rest show their count and icon.
		for(int i = 0; i < itemPackage.currentCapacity; ++i) {
			ItemPackageEntry itemEntry = itemPackage.GetItemPackageEntry(i);
			if(itemEntry == null || itemEntry.id < 0) {
				itemEntrys[i].Hide();
				if(i == currentSelect) {
					ClearSelect();
				}
				continue;
			}
			
			if(string.IsNullOrEmpty(UIItemIconFactory.instance.spriteNames[itemEntry.id])) {
				itemEntrys[i].Hide();
				if(i == currentSelect) {
					ClearSelect();
				}
				continue;
			}
			
			itemEntrys[i].Show();
			
			{	//Item Count
				itemEntrys[i].txtNum.text = itemEntry.count.ToString();
			}
			
			{	//Item Icon
				itemEntrys[i].imgBt.spriteName = UIItemIconFactory.instance.spriteNames[itemEntry.id];
			}
			
			
			if(itemEntrys[i].durabilityBar != null) {
				// For example, durability 30 of max 120 shows the bar at 0.25. Full durability or
				// a maxDurability of 0 hides the bar.
				if(itemEntry.maxDurability > 0				//dura is a valid value
					&& itemEntry.maxDurability != itemEntry.durability) {	//item is dirt
					itemEntrys[i].durabilityBar.Show();
					itemEntrys[i].durabilityBar.SetDurability((float)itemEntry.durability/(float)itemEntry.maxDurability);
				} else {
					itemEntrys[i].durabilityBar.Hide();
				}
			}
		}
		
	}
	
	/// <summary>
	/// Unhighlights the selected widget, if any, and resets the index.
	/// </summary>
	private void ClearSelect() {
		if(currentSelect >= 0) {
			itemEntrys[currentSelect].SetUnselected();
		}
		
		currentSelect = -1;
	}
	
	/// <summary>
	/// Returns the widget of the first slot with no item, or null when every slot within capacity
	/// is filled.
	/// </summary>
	public NewUIItemPackageEntry GetEmptyEntry() {
		for(int i = 0; i < itemPackage.currentCapacity; ++i) {
			ItemPackageEntry itemEntry = itemPackage.GetItemPackageEntry(i);
			if(itemEntry == null || itemEntry.id < 0) {
				return itemEntrys[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the widget of the first slot whose item id equals itemID, or null if none does.
	/// </summary>
	public NewUIItemPackageEntry GetItemEntry(int itemID) {
		for(int i = 0; i < itemPackage.currentCapacity; ++i) {
			ItemPackageEntry itemEntry = itemPackage.GetItemPackageEntry(i);
			if(itemEntry != null && itemEntry.id >= 0 && itemEntry.id == itemID) {
				return itemEntrys[i];
			}
		}
		return null;
	}
	
	public ItemPackage GetItemPackage() {
		return itemPackage;
	}
	
	public void InstanceItems() {
		if(itemPackage == null) {
			return;
		}
		
		// Widgets are built on first use or when capacity exceeds the array. Existing widgets are
		// kept and only the missing slots get children; for example, growing from 20 to 30 adds
		// item20 to item29.
		if(!hasInstanceItem || itemEntrys.Length < itemPackage.currentCapacity) {
			hasInstanceItem = true;
			int oldItemCount = 0;
			if(itemEntrys != null) {
				oldItemCount = itemEntrys.Length;
			}
			
			NewUIItemPackageEntry[] newItemEntrys = new NewUIItemPackageEntry[itemPackage.currentCapacity];
			for(int i = 0; i < oldItemCount; ++i) {
				newItemEntrys[i] = itemEntrys[i];
			}
			
			int newItemCount = itemPackage.currentCapacity;
			for(int i = oldItemCount; i < newItemCount; ++i) {
				GameObject go = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
				newItemEntrys[i] = go.GetComponent<NewUIItemPackageEntry>();
				// The select handler sits on the icon object and finds its entry widget on the
				// parent at Start.
				UIChestPackageItemSelectEvent selectEvent = newItemEntrys[i].imgBt.gameObject.AddComponent<UIChestPackageItemSelectEvent>();
				selectEvent.uiChestPackage = this;
				SetItemPos(go.transform, i);
				go.name = "item" + i;
			}
			
			itemEntrys = newItemEntrys;
		}
	}

	public void Show(ItemPackage itemPackage) {
		if(!World.instance.isTutorial) {
			buttonMask.active = false;
		}
		
		this.itemPackage = itemPackage;
		// The package must be set before InstanceItems reads its capacity, and widgets must exist
		// before RefreshPackage indexes them.
		InstanceItems();
		
		itemScrollView.ResetPosition();
		ClearSelect();
		RefreshPackage();
	}
	
	/// <summary>
	/// Maps a clicked widget to its slot index. A widget not found in the array changes nothing
	/// beyond the button sound.
	/// </summary>
	public void SetSelect(NewUIItemPackageEntry itemEntry) {
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		for(int i = 0; i < itemEntrys.Length; ++i) {
			if(itemEntrys[i] == itemEntry) {
				SetSelect(i);
				return;
			}
		}
	}
	
	private void SetSelect(int index) {
		if(index < 0) {
			ClearSelect();
			return;
		}
		
		// Clicking the slot that is already selected deselects it; otherwise the highlight moves
		// to the new slot.
		int lastSelect = currentSelect;
		currentSelect = index;
		
		if(lastSelect == currentSelect) {
			ClearSelect();
			return;
		}
		
		if(lastSelect >= 0) {
			itemEntrys[lastSelect].SetUnselected();
		}
		itemEntrys[currentSelect].SetSelected();
		
		// A swap needs a selection on the other side too, and a non-null entry at both selected
		// slots. Only the package arrays' references are exchanged.
		if(itemPackage.GetItemPackageEntry(currentSelect) != null && otherPackage.currentSelect >= 0) {
			ItemPackage otherItemPackage = otherPackage.GetItemPackage();
			if(otherItemPackage.GetItemPackageEntry(otherPackage.currentSelect) != null) {
				//Swap the two selected entries
				ItemPackageEntry movedOutEntry = itemPackage.itemEntrys[currentSelect];
				itemPackage.itemEntrys[currentSelect] = otherItemPackage.itemEntrys[otherPackage.currentSelect];
				otherItemPackage.itemEntrys[otherPackage.currentSelect] = movedOutEntry;
				ItemPackageEntry movedInEntry = itemPackage.itemEntrys[currentSelect];
				
				// Only the player's package gets its item counts changed. The entry arriving from
				// the chest is added, and the entry leaving is removed after it is unlinked from
				// other slots and the hand. The else branch does the same with the player's
				// package as otherItemPackage.
				if(this == uiChest.uiChestPlayerPackage) {
					Unlink(itemPackage, movedOutEntry);
					if(movedInEntry != null && movedInEntry.id >= 0) {
						itemPackage.AddItemCount(movedInEntry.id, movedInEntry.count);
					}
					if(movedOutEntry != null && movedOutEntry.id >= 0) {
						itemPackage.RemoveItemCount(movedOutEntry.id, movedOutEntry.count);
					}
				} else {
					Unlink(otherItemPackage, movedInEntry);
					if(movedInEntry != null && movedInEntry.id >= 0) {
						otherItemPackage.RemoveItemCount(movedInEntry.id, movedInEntry.count);
					}
					if(movedOutEntry != null && movedOutEntry.id >= 0) {
						otherItemPackage.AddItemCount(movedOutEntry.id, movedOutEntry.count);
					}
				}
				
				// Both selections are cleared so the next click starts a new pair, and both grids
				// redraw from the changed arrays.
				ClearSelect();
				RefreshPackage();
				otherPackage.ClearSelect();
				otherPackage.RefreshPackage();
				uiChest.SetCurrentChunkDirt();
			}
		}
	}
	
	/// <summary>
	/// A quick bar slot links the entry of a backpack slot, so an entry that went into the chest
	/// leaves the backpack's other slot that links it, and the hand.
	/// </summary>
	private static void Unlink(ItemPackage package, ItemPackageEntry entry) {
		if(entry == null || entry.id < 0) {
			return;
		}
		// Every slot holding this same reference is emptied. The swapped slot already holds the
		// other entry, so it is left alone.
		for(int i = 0; i < package.currentCapacity; ++i) {
			if(package.itemEntrys[i] == entry) {
				package.itemEntrys[i] = ItemPackageEntry.emptyPackageEntry;
			}
		}
		MonoInstance<World>.instance.handHolder.HandleRemoveItem(entry);
	}
	
	/// <summary>
	/// Lays slots out row by row. For example, with itemCountX 10, index 23 lands at row 2, column
	/// 3, offset by 3 times itemPosOffset.x and 2 times itemPosOffset.y from firstItemPos, with the
	/// item's own z added.
	/// </summary>
	void SetItemPos(Transform trans, int index) {
		int row = index/itemCountX;
		int col = index%itemCountX;
		
		trans.localPosition = firstItemPos.localPosition + new Vector3(col*itemPosOffset.x,
																	row*itemPosOffset.y,
																	trans.localPosition.z);
	}
}
