// Shop Package
using UnityEngine;

public class UIShopPackage : MonoBehaviour
{
    /// <summary>
    /// Shop panel that receives the chosen package item through SetSellItem and is emptied through
    /// ClearSellItem.
    /// </summary>
    public UIShop uiShop;
    public Transform firstItemPos;
    public Vector2 itemPosOffset;
    public GameObject prefabItem;
    public UIScrollView itemScrollView;
    /// <summary>
    /// Slot widgets with the same indices as package slots. The array is only ever grown in
    /// InstanceItems, never shrunk.
    /// </summary>
    public NewUIItemPackageEntry[] itemEntrys;
    /// <summary>
    /// Index into itemEntrys of the highlighted slot, or -1 when no slot is selected.
    /// </summary>
    public int currentSelect = -1;
    private ItemPackage itemPackage;
    private bool hasInstanceItem = false;
    /// <summary>
    /// Slots per grid row, used by SetItemPos to turn an index into a row and column.
    /// </summary>
    public int itemCountX = 10;


    void ClearSelect()
    {
        if (this.currentSelect >= 0)
        {
            this.itemEntrys[this.currentSelect].SetUnselected();
        }
        this.currentSelect = -1;
    }

    /// <summary>
    /// Builds slot widgets lazily. It runs on the first call, or later when package capacity
    /// exceeds the slots built so far. Existing entries are copied into a new array sized to
    /// currentCapacity, and only the missing ones are instantiated and positioned, so widgets
    /// already placed are kept.
    /// </summary>
    public void InstanceItems()
    {
        if (MonoInstance<World>.instance.itemPackage != null)
        {
            // On the first call the capacity check is skipped by short-circuit, because
            // itemPackage is still unassigned until the next line.
            if (!this.hasInstanceItem || this.itemEntrys.Length < itemPackage.currentCapacity)
            {
                itemPackage = MonoInstance<World>.instance.itemPackage;
                hasInstanceItem = true;

                int count = 0;
                if (this.itemEntrys != null)
                {
                    count = this.itemEntrys.Length;
                }

                NewUIItemPackageEntry[] newItemEntrys = new NewUIItemPackageEntry[itemPackage.currentCapacity];
                for (int i = 0; i < count; i++)
                {
                    newItemEntrys[i] = this.itemEntrys[i];
                }

                for (int i = count; i < itemPackage.currentCapacity; i++)
                {
                    var itemObject = NGUITools.AddChild(this.itemScrollView.gameObject, this.prefabItem);

                    newItemEntrys[i] = itemObject.GetComponent<NewUIItemPackageEntry>();
                    // Points the slot's click handler back at this panel so that clicks reach
                    // SetSelect.
                    newItemEntrys[i].imgBt.GetComponent<UIShopPackageItemSelectEvent>().uiShopPackage = this;
                    SetItemPos(itemObject.transform, i);

                    itemObject.name = "item" + i;
                }
                this.itemEntrys = newItemEntrys;
            }
        }
    }

    /// <summary>
    /// Syncs each slot with the package contents and expects InstanceItems to have built at least
    /// currentCapacity entries. Empty slots, negative ids and items without an icon name are
    /// hidden, and a hidden slot that was selected loses its selection.
    /// </summary>
    public void RefreshPackage()
    {
        for (int i = 0; i < itemPackage.currentCapacity; i++)
        {
            var packageEntry = itemPackage.GetItemPackageEntry(i);
            if (packageEntry == null || packageEntry.id < 0)
            {
                itemEntrys[i].Hide();
                if (i == currentSelect) ClearSelect();
            }
            else if (!string.IsNullOrEmpty(MonoInstance<UIItemIconFactory>.instance.spriteNames[packageEntry.id]))
            {
                itemEntrys[i].Show();
                itemEntrys[i].txtNum.text = packageEntry.count.ToString();
                itemEntrys[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[packageEntry.id];

                if (itemEntrys[i].durabilityBar != null)
                {
                    // The bar appears only for items that have durability and are not at full
                    // durability. For example, 30 of 60 gives 0.5. Full items and items without
                    // durability hide the bar.
                    if (packageEntry.maxDurability > 0 && packageEntry.maxDurability != packageEntry.durability)
                    {
                        itemEntrys[i].durabilityBar.Show();
                        itemEntrys[i].durabilityBar.SetDurability((float)packageEntry.durability / (float)packageEntry.maxDurability);
                    }
                    else
                        itemEntrys[i].durabilityBar.Hide();
                }
            }
            else
            {
                itemEntrys[i].Hide();
                if (i == currentSelect) ClearSelect();
            }
        }
    }

    void SetItemPos(Transform trans, int index)
    {
        // With itemCountX 10, index 23 gives row 2 and column 3. The slot is then offset by
        // 3*itemPosOffset.x and 2*itemPosOffset.y from firstItemPos, and its own z is added to the
        // base z.
        int row = index / itemCountX;
        int column = index % itemCountX;
        trans.localPosition = firstItemPos.localPosition + new Vector3(column * itemPosOffset.x, row * itemPosOffset.y, trans.localPosition.z);
    }

    /// <summary>
    /// Finds the clicked widget's index by reference. The button sound plays even when no entry
    /// matches, and in that case the selection is unchanged.
    /// </summary>
    public void SetSelect(NewUIItemPackageEntry itemEntry)
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();

        for (int i = 0; i < this.itemEntrys.Length; i++)
        {
            if (this.itemEntrys[i] == itemEntry)
            {
                this.SetSelect(i);
                break;
            }
        }
    }

    void SetSelect(int i)
    {
        if (i < 0)
        {
            ClearSelect();
            return;
        }

        int lastSelect = this.currentSelect;
        this.currentSelect = i;

        // Clicking the already selected slot again toggles it off and also clears the item offered
        // for sale.
        if (lastSelect == this.currentSelect)
        {
            ClearSelect();

            this.uiShop.ClearSellItem();
        }
        else
        {
            if (lastSelect >= 0)
                this.itemEntrys[lastSelect].SetUnselected();
            this.itemEntrys[this.currentSelect].SetSelected();

            this.uiShop.SetSellItem(itemPackage.GetItemPackageEntry(i));
        }
    }

    /// <summary>
    /// The order matters. Slots must be built first so RefreshPackage can index them, and the
    /// selection left from the previous opening is cleared before contents are refreshed.
    /// </summary>
    public void Show()
    {
        InstanceItems();

        this.itemScrollView.ResetPosition();

        ClearSelect();
        RefreshPackage();
    }

    void Start()
    {
        InstanceItems();
    }
}
