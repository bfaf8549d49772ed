/*
 * Shows the item inventory as a grid of slot widgets. The first six slots reuse the quick-bar
 * widgets in shortPackageItems, and the rest are prefab copies laid out in a scroll view.
 * InstanceItems builds itemEntrys once, and InstanceNewItems adds widgets when capacity rises.
 * RefreshPackage reads straight from uiPackage.itemPackage, with no merged snapshot. Selection is
 * shared through the static ItemPackage.IsSelected: a quick-bar click moves that marker, and a
 * storage click shows the item's attributes and swaps it with the marked quick-bar slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewUITabItems : NewUITabBase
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

	public const int ITEM_COUNT_X = 10;

	/// <summary>
	/// Set by the first InstanceItems that finds a package, so repeated Show calls do not
	/// instantiate the grid again.
	/// </summary>
	private bool hasInstanceItem;

	/// <summary>
	/// Index into itemEntrys of the selected slot, or -1 for none; 0–5 are quick-bar slots.
	/// </summary>
	public int currentSelect = -1;

	/// <summary>
	/// Unmarks the selected widget and hides the attribute bars; the shared ItemPackage.IsSelected
	/// is left as it is.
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
	/// Expand is handed to the purchase dialog as its callback, so capacity grows only once the
	/// dialog calls it.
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
			itemEntrys = new NewUIItemPackageEntry[uiPackage.itemPackage.currentCapacity];
			// Slots 0–5 take the quick-bar widgets, so prefab slot j sits at grid index j - 6.
			for (int i = 0; i < 6; i++)
			{
				itemEntrys[i] = shortPackageItems[i];
			}
			for (int j = 6; j < uiPackage.itemPackage.currentCapacity; j++)
			{
				GameObject newPackageItem = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
				itemEntrys[j] = newPackageItem.GetComponent<NewUIItemPackageEntry>();
				itemEntrys[j].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabItems = this;
				int gridIndex = j - 6;
				// Example: j = 20 gives gridIndex 14, which is row 2, column 0.
				SetItemPos(newPackageItem.transform, gridIndex);
				newPackageItem.name = "item" + gridIndex;
			}
			if (itemEntrys.Length == 55)
			{
				Object.Destroy(ojAddItemPackage);
			}
			else
			{
				// The add-slots button takes the cell after the last slot; capacity 13 places it
				// at grid index 7, which is row 1, column 0.
				SetItemPos(ojAddItemPackage.transform, uiPackage.itemPackage.currentCapacity - 6);
			}
		}
	}

	public void InstanceNewItems()
	{
		// Grows only: old widgets are kept, and new prefab copies cover indices from the old
		// length up to the new capacity.
		if (itemEntrys.Length < uiPackage.itemPackage.currentCapacity)
		{
			NewUIItemPackageEntry[] newEntrys = new NewUIItemPackageEntry[uiPackage.itemPackage.currentCapacity];
			for (int i = 0; i < itemEntrys.Length; i++)
			{
				newEntrys[i] = itemEntrys[i];
			}
			for (int j = itemEntrys.Length; j < uiPackage.itemPackage.currentCapacity; j++)
			{
				GameObject newPackageItem = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
				newEntrys[j] = newPackageItem.GetComponent<NewUIItemPackageEntry>();
				newEntrys[j].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabItems = this;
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
			// The panel's draw calls are rebuilt so the added children are drawn.
			scrollViewPanel.RebuildAllDrawCalls();
		}
	}

	public void RefreshPackage()
	{
		for (int i = 0; i < uiPackage.itemPackage.currentCapacity; i++)
		{
			// Widget i always mirrors package entry i, including the quick-bar slots 0–5.
			ItemPackageEntry itemPackageEntry = uiPackage.itemPackage.GetItemPackageEntry(i);
			if (itemPackageEntry == null || itemPackageEntry.id < 0)
			{
				itemEntrys[i].Hide();
			}
			else if (!string.IsNullOrEmpty(MonoInstance<UIItemIconFactory>.instance.spriteNames[itemPackageEntry.id]))
			{
				// Shown only when the icon factory has a sprite name for the item id; ids without
				// one are hidden like empty slots.
				itemEntrys[i].Show();
				itemEntrys[i].txtNum.text = itemPackageEntry.count.ToString();
				itemEntrys[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[itemPackageEntry.id];
				if (itemEntrys[i].durabilityBar != null)
				{
					// Worn items with durability show a bar: 45 of 90 fills it to 0.5, while a
					// full item or a max of 0 hides it.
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
	/// Seven cells per row: index / 7 is the row and index % 7 the column, scaled by itemPosOffset
	/// from firstItemPos.
	/// </summary>
	private void SetItemPos(Transform trans, int index)
	{
		int row = index / 7;
		int column = index % 7;
		trans.localPosition = firstItemPos.localPosition + new Vector3(column * itemPosOffset.x, row * itemPosOffset.y, trans.localPosition.z);
	}

	/// <summary>
	/// Null or empty hides all attribute sprites. Otherwise entries up to
	/// itemAttributeArrayBack.Length get a title from attributeNames[specificID] and a bar filled
	/// to fillAmount, and the rows after them are hidden.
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
	/// Finds the clicked widget's index by reference; the button sound plays even if no match is
	/// found.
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

	private void SetSelect(int i)
	{
		if (i < 0)
		{
			ClearSelect();
			return;
		}
		// Quick-bar click: moves the shared marker to slot i and unmarks the old quick-bar widget.
		// Clicking the marked slot returns early.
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
			ItemPackageEntry itemPackageEntry = uiPackage.itemPackage.GetItemPackageEntry(i);
			if (itemPackageEntry == null || itemPackageEntry.id < 0 || Item.itemPropertyList[itemPackageEntry.id] == null)
			{
				SetItemSpecific(null);
			}
			else
			{
				SetItemSpecific(Item.itemPropertyList[itemPackageEntry.id].description.specific);
			}
			if (currentSelect != -1 && uiPackage.itemPackage.GetItemPackageEntry(currentSelect) != null && ItemPackage.IsSelected >= 0 && ItemPackage.IsSelected < 6)
			{
				uiPackage.itemPackage.SwitchItem(ItemPackage.IsSelected, currentSelect);
				// After the swap, NewUIPlaying reselects the quick-bar index with false, any
				// pending drop is cancelled and the grid is redrawn.
				NewUIPlaying._instance.SetSelect(ItemPackage.IsSelected, false);
				MonoInstance<World>.instance.CancelDropItem();
				RefreshPackage();
			}
		}
	}

	/// <summary>
	/// Hides the attributes, then either locks scrolling for the tutorial or removes the button
	/// mask. It then builds, clears, redraws and rescrolls the grid, unmarks the quick bar and
	/// marks the shared IsSelected slot again.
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
	/// Unmarks only the six quick-bar widgets, so Show marks the shared selection on a clean bar.
	/// </summary>
	private void Reflash()
	{
		for (int i = 0; i < 6; i++)
		{
			itemEntrys[i].SetUnselected();
		}
	}

	private void Start()
	{
		InstanceItems();
	}
}
