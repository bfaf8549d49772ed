/*
 * Drives the inventory tab. It shows a grid of item entries: the first six are the fixed
 * shortPackageItems, and the rest are instantiated into a scroll view. It also shows an attribute
 * panel for the chosen item. combin builds foodEntrys from World's itemPackage for slots 0 to 5
 * and from toolPackage for later slots, and RefreshPackage draws the entries from that array.
 * Choosing one of the first six marks the static ItemPackage.IsSelected slot. Choosing a later
 * entry shows its attributes and calls toolPackage.SwitchItem with the marked slot.
 */
using Cyrivan.Operate;
using System.Collections.Generic;
using Cyrivan;
using UnityEngine;

public class NewUITabTool : NewUITabBase
{
    public const int ITEM_COUNT_X = 10;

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
	
    /// <summary>
    /// -1 when nothing is selected; otherwise an index into itemEntrys.
    /// </summary>
    public int currentSelect = -1;
    public UIItemName itemName;
    public UILabel itemDescription;
    public UISprite[] itemAttributeTitleArray;
    public UISprite[] itemAttributeArrayFore;
    public UISprite[] itemAttributeArrayBack;
    public string[] attributeNames;
    public GameObject buttonMask;
    /// <summary>
    /// Rebuilt by combin on every RefreshPackage and indexed like itemEntrys.
    /// </summary>
    public ItemPackageEntry[] foodEntrys;

    /// <summary>
    /// Set once the entries are built, so that Start and Show do not build them twice.
    /// </summary>
    private bool hasInstanceItem;

    public NewUITabTool() { }

    /// <summary>
    /// Unmarks the current entry, if there is one, and hides the attribute panel.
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
    /// Shows the expansion price and money type from World's itemPackage and passes its Expand as
    /// the callback. New entries are added separately by InstanceNewItems.
    /// </summary>
    public void ExpandInventory()
    {
        int price = MonoInstance<World>.instance.itemPackage.GetExpandPrice();
        MoneyType type = MonoInstance<World>.instance.itemPackage.GetExpandMoneyType();
        MonoInstance<GameSceneController>.instance.uiPurchaseComfirmation.Show(
            GlobalStringManager.dict["purchase_add_inventory"],
            price,
            type, 
            new PurchaseCallBack(MonoInstance<World>.instance.itemPackage.Expand),
            JumpType.Inventory);
    }
    /// <summary>
    /// Runs once, and only after uiPackage.itemPackage is set. The array is sized to toolPackage
    /// capacity. The first six slots reuse shortPackageItems and the rest are created with grid
    /// indexes starting at 0. Example: a capacity of 20 creates 14 entries at grid cells 0 to 13.
    /// </summary>
    public override void InstanceItems()
    {
        if (uiPackage.itemPackage != null && !hasInstanceItem)
        {
            hasInstanceItem = true;
			itemEntrys = new NewUIItemPackageEntry[uiPackage.toolPackage.currentCapacity];
            for (int i = 0; i < 6; i++)
            {
                this.itemEntrys[i] = this.shortPackageItems[i];
            }
            for (int i = 6; i < uiPackage.toolPackage.currentCapacity; i++)
            {
                GameObject newPackageItem = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
                this.itemEntrys[i] = newPackageItem.GetComponent<NewUIItemPackageEntry>();
                this.itemEntrys[i].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabtool = this;
                int index =  i - 6;
                SetItemPos(newPackageItem.transform, index);
                newPackageItem.name = "item" + index;
            }
            
            // With 55 entries the add button is destroyed; otherwise it moves to grid cell
            // itemPackage.currentCapacity - 6.
            if (itemEntrys.Length == 55)
            {
                Destroy(ojAddItemPackage);
            }
            else
            {
                SetItemPos(ojAddItemPackage.transform, uiPackage.itemPackage.currentCapacity-6);
            }
        }
    }    
    /// <summary>
    /// Grows the grid only when itemPackage capacity exceeds the entry count. It keeps the existing
    /// entries, creates the missing ones with the same layout rule, and then redraws the items and
    /// the panel.
    /// </summary>
    public void InstanceNewItems()
    {
        if (this.itemEntrys.Length < uiPackage.itemPackage.currentCapacity)
        {
            NewUIItemPackageEntry[] newEntrys = new NewUIItemPackageEntry[uiPackage.itemPackage.currentCapacity];
            for (int i = 0; i < this.itemEntrys.Length; i++)
            {
                newEntrys[i] = this.itemEntrys[i];
            }
            for (int i = itemEntrys.Length; i < uiPackage.itemPackage.currentCapacity; i++)
            {
                GameObject newPackageItem = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
                newEntrys[i] = newPackageItem.GetComponent<NewUIItemPackageEntry>();
                newEntrys[i].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabtool = this;
                int index = i - 6;
                SetItemPos(newPackageItem.transform, index);
                newPackageItem.name = "item" + index;
            }
            // With 56 entries the add button is destroyed; otherwise it moves to the cell after
            // the last entry.
            if (newEntrys.Length == 56)
            {
                Destroy(ojAddItemPackage);
            }
            else
            {
                SetItemPos(ojAddItemPackage.transform, uiPackage.itemPackage.currentCapacity-6);
            }
            itemEntrys = newEntrys;
            RefreshPackage();
			
			scrollViewPanel.RebuildAllDrawCalls();
        }
    }

    /// <summary>
    /// Slots below 6 come from itemPackage and later slots from toolPackage, both taken by the same
    /// slot index.
    /// </summary>
    void combin()
    {
        foodEntrys = new ItemPackageEntry[uiPackage.toolPackage.currentCapacity];  
        for (int i = 0; i < uiPackage.toolPackage.currentCapacity; i++)
        {
            if (i < 6)
            {
                foodEntrys[i] = MonoInstance<World>.instance.itemPackage.GetItemPackageEntry(i);
            }
            else
            {
                foodEntrys[i] = MonoInstance<World>.instance.toolPackage.GetItemPackageEntry(i);
            }
        }
    }
    /// <summary>
    /// Hides every slot that has no entry, has a negative id, or has an empty icon name. Any other
    /// slot shows its count and icon. The durability bar appears only when maxDurability is
    /// positive and below full. Example: 30 of 60 gives a fill of 0.5.
    /// </summary>
    public void RefreshPackage()
    {
        combin();
        for (int i = 0; i < uiPackage.toolPackage.currentCapacity; i++)
        {
            ItemPackageEntry packageEntry = GetItemPackageEntry(i);
            if (packageEntry == null || packageEntry.id < 0)
            {
                itemEntrys[i].Hide();
            }
            else
            {
                if ((string.IsNullOrEmpty(MonoInstance<UIItemIconFactory>.instance.spriteNames[packageEntry.id])))
                {
                    itemEntrys[i].Hide();
                    continue;
                }
                itemEntrys[i].Show();
                itemEntrys[i].txtNum.text = packageEntry.count.ToString();
                itemEntrys[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[packageEntry.id];
                if (itemEntrys[i].durabilityBar != null)
                {
                    if (packageEntry.maxDurability > 0 && packageEntry.maxDurability != packageEntry.durability)
                    {
                        itemEntrys[i].durabilityBar.Show();
                        itemEntrys[i].durabilityBar.SetDurability((float)packageEntry.durability / (float)packageEntry.maxDurability);
                    }
                    else
                    {
                        itemEntrys[i].durabilityBar.Hide();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Lays the grid out seven cells per row: index 9 gives row 1, column 2. The transform keeps
    /// its own z.
    /// </summary>
    private void SetItemPos(Transform trans, int index)
    {
        int line = index / 7;
        int pos = index % 7;

        trans.localPosition = firstItemPos.localPosition + new Vector3(pos * itemPosOffset.x, line * itemPosOffset.y, trans.localPosition.z);
    }
    /// <summary>
    /// A null or empty list hides every attribute row. Otherwise rows are filled up to
    /// itemAttributeArrayBack.Length, with the title sprite taken from attributeNames by
    /// specificID. Extra attributes beyond the rows are skipped, and rows past the list's count are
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
                    this.itemAttributeTitleArray[i].enabled = true;
                    itemAttributeTitleArray[i].spriteName = attributeNames[itemSpecific[i].specificID];


                    itemAttributeArrayBack[i].enabled = true;
                    itemAttributeArrayFore[i].fillAmount = itemSpecific[i].fillAmount;
                    itemAttributeArrayFore[i].enabled = true;
                }

                uiPanel.RebuildAllDrawCalls();
            }

            for (int i = itemSpecific.Count; i < itemAttributeArrayBack.Length; i++)
            {
                this.itemAttributeArrayFore[i].enabled = false;
                this.itemAttributeArrayBack[i].enabled = false;
                this.itemAttributeTitleArray[i].enabled = false;
            }
        }
    }
    /// <summary>
    /// Maps a clicked entry to its index by reference; an entry that is not in itemEntrys is
    /// ignored.
    /// </summary>
    public void SetSelect(NewUIItemPackageEntry itemEntry)
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        for (int i = 0; i < itemEntrys.Length; i++)
        {
            if (itemEntrys[i] == itemEntry)
            {
                SetSelect(i);
                return;
            }
        }
    }
    /// <summary>
    /// Returns null for indexes outside 0 to 61, and otherwise the slot that combin built.
    /// </summary>
    public ItemPackageEntry GetItemPackageEntry(int index)
    {
        if (index >= 0 && index < 62)
        {
            return foodEntrys[index];
        }
        return null;
    }
    /// <summary>
    /// A negative index clears the selection. Indexes 0 to 5 move the highlight from the marked
    /// slot to this one and store it in ItemPackage.IsSelected; choosing the already-marked slot
    /// returns early. Higher indexes show the item's attributes from Item.itemPropertyList.
    /// </summary>
    private void SetSelect(int i)
    {
        if (i < 0)
        {
            ClearSelect();
            return;
        }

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
        else if (i >= 6)
        {
            currentSelect = i;

            ItemPackageEntry packageEntry = GetItemPackageEntry(i);
            if (packageEntry == null || packageEntry.id < 0 || Item.itemPropertyList[packageEntry.id] == null)
            {
                SetItemSpecific(null);
            }
            else
            {
                SetItemSpecific(Item.itemPropertyList[packageEntry.id].description.specific);
            }

            // When a short slot is marked, the chosen slot is switched with it. The playing UI
            // then deselects that slot, any pending drop is cancelled, and the grid is redrawn.
            if (currentSelect != -1 && uiPackage.itemPackage.GetItemPackageEntry(currentSelect) != null)
            {
                if (ItemPackage.IsSelected >= 0 && ItemPackage.IsSelected < 6)
                {
                    uiPackage.toolPackage.SwitchItem(ItemPackage.IsSelected, currentSelect);
                    NewUIPlaying._instance.SetSelect(ItemPackage.IsSelected, false);
                    MonoInstance<World>.instance.CancelDropItem();
                    this.RefreshPackage();
                }
            }
        }
    }
    /// <summary>
    /// Tutorial mode disables scrolling, while normal mode hides the button mask. The entries are
    /// built, the selection is cleared, the grid is redrawn and the scroll is reset. The six short
    /// slots are then unmarked and the IsSelected slot is marked again, which requires IsSelected
    /// to be a valid index.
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
        this.InstanceItems();
        ClearSelect();
        RefreshPackage();
        itemScrollView.ResetPosition();
        Reflash();
        currentSelect = ItemPackage.IsSelected;
        itemEntrys[currentSelect].SetSelected();
    }
    /// <summary>
    /// Removes the highlight from the six short slots only.
    /// </summary>
    void Reflash()
    {
        for (int i = 0; i < 6; i++)
        {
            itemEntrys[i].SetUnselected();
        }
    }
    /// <summary>
    /// Builds the entries and a first foodEntrys array when the component starts; the
    /// hasInstanceItem guard keeps Show from building them again.
    /// </summary>
    void Start()
    {
		InstanceItems();
        combin();
    }
}
