/*
 * Shows the furniture inventory as a grid of slot widgets. The first six slots reuse the quick-bar
 * widgets in shortPackageItems, and the rest are prefab copies placed in a scroll view.
 * InstanceItems builds itemEntrys once, and InstanceNewItems grows it when capacity rises.
 * RefreshPackage first calls combin, which merges the world's item package (slots 0–5) with its
 * furniture package (slots 6 and up), then draws each slot from that snapshot. Selection is shared
 * with other views through the static ItemPackage.IsSelected: a quick-bar click moves that marker,
 * and a storage click shows the item's attributes and may swap it with the marked quick-bar slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewUITabFurniture : NewUITabBase
{
	public NewUIPackage uiPackage;

	public Transform firstItemPos;

	public Vector2 itemPosOffset;

	public GameObject ojAddItemPackage;

	public GameObject prefabItem;

	public UIPanel scrollViewPanel;

	public UIScrollView itemScrollView;

	public GameObject ojTabItems;

	public NewUIItemPackageEntry[] itemEntrys;

	public NewUIItemPackageEntry[] shortPackageItems;

	public UIItemName itemName;

	public UILabel itemDescription;

	public UISprite[] itemAttributeTitleArray;

	public UISprite[] itemAttributeArrayFore;

	public UISprite[] itemAttributeArrayBack;

	public string[] attributeNames;

	public GameObject buttonMask;

	/// <summary>
	/// Snapshot that combin rebuilds on every RefreshPackage; index i here matches widget
	/// itemEntrys[i].
	/// </summary>
	public ItemPackageEntry[] FurnitureEntrys;

	public const int ITEM_COUNT_X = 10;

	/// <summary>
	/// Set by the first InstanceItems that finds a package, so later Show calls do not instantiate
	/// the grid a second time.
	/// </summary>
	private bool hasInstanceItem;

	/// <summary>
	/// Index into itemEntrys of the selected slot, or -1 for none; 0–5 are quick-bar slots.
	/// </summary>
	public int currentSelect = -1;

	/// <summary>
	/// Unmarks the selected widget and hides the attribute bars, but leaves the shared
	/// ItemPackage.IsSelected unchanged.
	/// </summary>
	private void ClearSelect()
	{
		if (currentSelect >= 0)
		{
			itemEntrys[currentSelect].SetUnselected();
		}
		currentSelect = -1;
		SetItemSpecific(null);
	}

	/// <summary>
	/// Expand is passed as the confirmation callback, so capacity changes only when the purchase
	/// dialog calls it, not when this method returns.
	/// </summary>
	public void ExpandInventory()
	{
		int expandPrice = MonoInstance<World>.instance.itemPackage.GetExpandPrice();
		MoneyType expandMoneyType = MonoInstance<World>.instance.itemPackage.GetExpandMoneyType();
		MonoInstance<GameSceneController>.instance.uiPurchaseComfirmation.Show(GlobalStringManager.dict["purchase_add_inventory"], expandPrice, expandMoneyType, MonoInstance<World>.instance.itemPackage.Expand, JumpType.Inventory);
	}

	public override void InstanceItems()
	{
		if (uiPackage.itemPackage != null && !hasInstanceItem)
		{
			hasInstanceItem = true;
			itemEntrys = new NewUIItemPackageEntry[uiPackage.furnaturePackage.currentCapacity];
			// Slots 0–5 take the existing quick-bar widgets, so prefab slot j sits at grid index j
			// - 6.
			for (int i = 0; i < 6; i++)
			{
				itemEntrys[i] = shortPackageItems[i];
			}
			for (int j = 6; j < uiPackage.furnaturePackage.currentCapacity; j++)
			{
				GameObject newPackageItem = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
				itemEntrys[j] = newPackageItem.GetComponent<NewUIItemPackageEntry>();
				itemEntrys[j].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabFurniture = this;
				int gridIndex = j - 6;
				// Example: j = 13 gives gridIndex 7, which SetItemPos places at row 1, column 0.
				SetItemPos(newPackageItem.transform, gridIndex);
				newPackageItem.name = "item" + gridIndex;
			}
			if (itemEntrys.Length == 55)
			{
				Object.Destroy(ojAddItemPackage);
			}
			else
			{
				// The add-slots button goes in the cell after the last slot. With a capacity of 20
				// it lands at grid index 14, which is row 2, column 0.
				SetItemPos(ojAddItemPackage.transform, uiPackage.itemPackage.currentCapacity - 6);
			}
		}
	}

	public void InstanceNewItems()
	{
		// Grows only: existing widgets are copied across, and prefab copies are added only from
		// the old length up to the new capacity.
		if (itemEntrys.Length < uiPackage.furnaturePackage.currentCapacity)
		{
			NewUIItemPackageEntry[] newEntrys = new NewUIItemPackageEntry[uiPackage.furnaturePackage.currentCapacity];
			for (int i = 0; i < itemEntrys.Length; i++)
			{
				newEntrys[i] = itemEntrys[i];
			}
			for (int j = itemEntrys.Length; j < uiPackage.furnaturePackage.currentCapacity; j++)
			{
				GameObject newPackageItem = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
				newEntrys[j] = newPackageItem.GetComponent<NewUIItemPackageEntry>();
				newEntrys[j].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabFurniture = this;
				int gridIndex = j - 6;
				SetItemPos(newPackageItem.transform, gridIndex);
				newPackageItem.name = "item" + gridIndex;
			}
			// The same limit as in InstanceItems: Expand stops at 55 slots.
			if (newEntrys.Length == 55)
			{
				Object.Destroy(ojAddItemPackage);
			}
			else
			{
				SetItemPos(ojAddItemPackage.transform, uiPackage.itemPackage.currentCapacity - 6);
			}
			itemEntrys = newEntrys;
			RefreshPackage();
			// The panel's draw calls are rebuilt so the newly added children are drawn.
			scrollViewPanel.RebuildAllDrawCalls();
		}
	}

	/// <summary>
	/// Indices below 6 read the world item package, which holds the quick bar. Higher indices read
	/// the world furniture package at the same index, so furniture entry i appears in grid slot i.
	/// </summary>
	private void combin()
	{
		FurnitureEntrys = new ItemPackageEntry[uiPackage.furnaturePackage.currentCapacity];
		for (int i = 0; i < uiPackage.furnaturePackage.currentCapacity; i++)
		{
			if (i < 6)
			{
				FurnitureEntrys[i] = MonoInstance<World>.instance.itemPackage.GetItemPackageEntry(i);
			}
			else
			{
				FurnitureEntrys[i] = MonoInstance<World>.instance.furnaturePackage.GetItemPackageEntry(i);
			}
		}
	}

	public void RefreshPackage()
	{
		combin();
		for (int i = 0; i < uiPackage.furnaturePackage.currentCapacity; i++)
		{
			// Reads go through GetItemPackageEntry, so the values come from the snapshot that
			// combin just built.
			ItemPackageEntry itemPackageEntry = GetItemPackageEntry(i);
			if (itemPackageEntry == null || itemPackageEntry.id < 0)
			{
				itemEntrys[i].Hide();
			}
			else if (!string.IsNullOrEmpty(MonoInstance<UIItemIconFactory>.instance.spriteNames[itemPackageEntry.id]))
			{
				// A slot is shown only when the icon factory has a non-empty sprite name for the
				// item id; otherwise it is hidden like an empty slot.
				itemEntrys[i].Show();
				itemEntrys[i].txtNum.text = itemPackageEntry.count.ToString();
				itemEntrys[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[itemPackageEntry.id];
				if (itemEntrys[i].durabilityBar != null)
				{
					// The bar shows only for worn items that have durability. For example, 30 of
					// 60 fills it to 0.5, while 60 of 60 or a max of 0 hides it.
					if (itemPackageEntry.maxDurability > 0 && itemPackageEntry.maxDurability != itemPackageEntry.durability)
					{
						itemEntrys[i].durabilityBar.Show();
						itemEntrys[i].durabilityBar.SetDurability((float)itemPackageEntry.durability / (float)itemPackageEntry.maxDurability);
					}
					else
					{
						itemEntrys[i].durabilityBar.Hide();
					}
				}
			}
			else
			{
				itemEntrys[i].Hide();
			}
		}
	}

	/// <summary>
	/// Lays cells out seven per row: index / 7 is the row and index % 7 the column, each scaled by
	/// itemPosOffset from firstItemPos. The transform's own z is added to firstItemPos's z.
	/// </summary>
	private void SetItemPos(Transform trans, int index)
	{
		int row = index / 7;
		int column = index % 7;
		trans.localPosition = firstItemPos.localPosition + new Vector3(column * itemPosOffset.x, row * itemPosOffset.y, trans.localPosition.z);
	}

	/// <summary>
	/// A null or empty list hides every attribute sprite. Otherwise each entry that fits in
	/// itemAttributeArrayBack gets a title sprite picked by specificID from attributeNames and a
	/// bar filled to fillAmount. Entries past the array length are skipped, and leftover rows are
	/// hidden.
	/// </summary>
	public void SetItemSpecific(List<ItemSpecific> itemSpecific)
	{
		if (itemSpecific == null || itemSpecific.Count == 0)
		{
			foreach (UISprite itemSprite in itemAttributeTitleArray)
			{
				itemSprite.enabled = false;
			}
			foreach (UISprite itemSprite in itemAttributeArrayFore)
			{
				itemSprite.enabled = false;
			}
			foreach (UISprite itemSprite in itemAttributeArrayBack)
			{
				itemSprite.enabled = false;
			}
		}
		else
		{
			for (int i = 0; i < itemSpecific.Count; i++)
			{
				if (i < itemAttributeArrayBack.Length)
				{
					itemAttributeTitleArray[i].enabled = true;
					itemAttributeTitleArray[i].spriteName = attributeNames[itemSpecific[i].specificID];
					itemAttributeArrayBack[i].enabled = true;
					itemAttributeArrayFore[i].fillAmount = itemSpecific[i].fillAmount;
					itemAttributeArrayFore[i].enabled = true;
				}
				// Runs once per list entry, including entries that had no row to fill.
				uiPanel.RebuildAllDrawCalls();
			}
			for (int i = itemSpecific.Count; i < itemAttributeArrayBack.Length; i++)
			{
				itemAttributeArrayFore[i].enabled = false;
				itemAttributeArrayBack[i].enabled = false;
				itemAttributeTitleArray[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Finds the clicked widget's index by reference. A widget that is not in itemEntrys selects
	/// nothing, but the sound still plays.
	/// </summary>
	public void SetSelect(NewUIItemPackageEntry itemEntry)
	{
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		for (int i = 0; i < itemEntrys.Length; i++)
		{
			if (itemEntrys[i] == itemEntry)
			{
				SetSelect(i);
				break;
			}
		}
	}

	/// <summary>
	/// Indices outside 0–61 return null instead of throwing; an index in range goes straight into
	/// FurnitureEntrys.
	/// </summary>
	public ItemPackageEntry GetItemPackageEntry(int index)
	{
		if (index >= 0 && index < 62)
		{
			return FurnitureEntrys[index];
		}
		return null;
	}

	private void SetSelect(int i)
	{
		if (i < 0)
		{
			ClearSelect();
			return;
		}
		// Quick-bar click: moves the shared ItemPackage.IsSelected marker to slot i and unmarks
		// the previous quick-bar widget. Clicking the already marked slot returns early.
		if (i >= 0 && i < 6)
		{
			currentSelect = i;
			if (ItemPackage.IsSelected == currentSelect)
			{
				return;
			}
			if (ItemPackage.IsSelected >= 0)
			{
				itemEntrys[ItemPackage.IsSelected].SetUnselected();
			}
			itemEntrys[currentSelect].SetSelected();
			ItemPackage.IsSelected = i;
		}
		else
		{
			if (i < 6)
			{
				return;
			}
			// Storage click: the attribute panel is filled from the item's property description,
			// or hidden for an empty or unknown item.
			currentSelect = i;
			ItemPackageEntry itemPackageEntry = GetItemPackageEntry(i);
			if (itemPackageEntry == null || itemPackageEntry.id < 0 || Item.itemPropertyList[itemPackageEntry.id] == null)
			{
				SetItemSpecific(null);
			}
			else
			{
				SetItemSpecific(Item.itemPropertyList[itemPackageEntry.id].description.specific);
			}
			// Clicking a storage slot while a quick-bar slot is active swaps the two items.
			if (currentSelect != -1 && uiPackage.furnaturePackage.GetItemPackageEntry(currentSelect) != null && ItemPackage.IsSelected >= 0 && ItemPackage.IsSelected < 6)
			{
				uiPackage.furnaturePackage.SwitchItem(ItemPackage.IsSelected, currentSelect);
				// After the swap, NewUIPlaying reselects the same quick-bar index with false, any
				// pending drop is cancelled and the grid is redrawn from fresh data.
				NewUIPlaying._instance.SetSelect(ItemPackage.IsSelected, false);
				MonoInstance<World>.instance.CancelDropItem();
				RefreshPackage();
			}
		}
	}

	/// <summary>
	/// Order matters: attributes are hidden first, and the tutorial locks scrolling instead of
	/// removing the button mask. The grid is then built, the selection cleared and the slots
	/// redrawn. The scroll is reset, and the quick bar is unmarked before the shared IsSelected
	/// slot is marked again.
	/// </summary>
	public override void Show()
	{
		SetItemSpecific(null);
		base.Show();
		if (!MonoInstance<World>.instance.isTutorial)
		{
			buttonMask.active = false;
		}
		else
		{
			itemScrollView.enabled = false;
		}
		InstanceItems();
		ClearSelect();
		RefreshPackage();
		itemScrollView.ResetPosition();
		Reflash();
		currentSelect = ItemPackage.IsSelected;
		itemEntrys[currentSelect].SetSelected();
	}

	/// <summary>
	/// Unmarks only the six quick-bar widgets, so Show can mark the shared selection on a clean
	/// bar.
	/// </summary>
	private void Reflash()
	{
		for (int i = 0; i < 6; i++)
		{
			itemEntrys[i].SetUnselected();
		}
	}

	/// <summary>
	/// Builds the grid and fills FurnitureEntrys at startup, so GetItemPackageEntry has data before
	/// the first refresh.
	/// </summary>
	private void Start()
	{
		InstanceItems();
		combin();
	}
}
