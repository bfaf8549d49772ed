/// <summary>
/// Uses the same slot scheme as FoodPackage: entries in furnatureEntrys, per-id totals in
/// itemCountList, additions from slot 6, stacks capped at 150 and non-stackable items one per slot,
/// plus a dry run of the add. Unlike FoodPackage, GetItemCount returns the cached total without
/// recounting, so it is only as current as the add, remove and set calls have left it. The
/// parameterless constructor allocates 63 slots but sets currentCapacity to 62. Expansion pricing
/// reads the static expandPrice and expandMoneyType arrays.
/// </summary>
public class FurnaturePackage {
    /// <summary>
    /// Size of itemCountList in the parameterless constructor; ids used with the totals must be
    /// below it.
    /// </summary>
    public const int MAX_ITEM_COUNT = 1024;
    /// <summary>
    /// Value of currentCapacity in the parameterless constructor, one less than the 63 slots it
    /// allocates.
    /// </summary>
    public const int MAX_CAPACITY = 62;
    public const int INIT_CAPACITY = 30;
    /// <summary>
    /// AddItem, its dry run and AddItemIndex start at this slot, and SwitchItem only accepts a
    /// first index below it.
    /// </summary>
    public const int SHORT_BAR_COUNT = 6;
    private const int MAX_OVERLAP_COUNT = 64;
    /// <summary>
    /// Slot entries. Null or a negative id marks a slot as free for AddItem.
    /// </summary>
    public ItemPackageEntry[] furnatureEntrys;
    /// <summary>
    /// Totals indexed by item id and updated step by step; GetItemCount returns them directly.
    /// </summary>
    public int[] itemCountList;

    /// <summary>
    /// Read at index currentCapacity by GetExpandPrice, so it must be set before that call.
    /// </summary>
    public static int[] expandPrice;

    /// <summary>
    /// Read by GetExpandMoneyType, whose fallback index comes from the length of expandPrice.
    /// </summary>
    public static MoneyType[] expandMoneyType;

    /// <summary>
    /// Upper bound for most slot loops; AddItemIndex runs to the array length instead.
    /// </summary>
    public int currentCapacity = FurnaturePackage.MAX_CAPACITY;

    public FurnaturePackage() {
        this.currentCapacity = FurnaturePackage.MAX_CAPACITY;
        // Slot 62 lies outside every loop bounded by currentCapacity, so only AddItemIndex reaches
        // it.
        this.furnatureEntrys = new ItemPackageEntry[63];
        this.itemCountList = new int[FurnaturePackage.MAX_ITEM_COUNT];

        for (int index = 0; index < 63; ++index) {
            // Each slot starts with the same emptyPackageEntry reference.
            this.furnatureEntrys[index] = ItemPackageEntry.emptyPackageEntry;
        }

        // Outside the tutorial, fifteen ids are seeded with five each through AddItem, which also
        // records their totals.
        if (!MonoInstance<World>.instance.isTutorial) {
            this.AddItem(9, 5);
            this.AddItem(244, 5);
            this.AddItem(186, 5);
            this.AddItem(187, 5);
            this.AddItem(188, 5);
            this.AddItem(245, 5);
            this.AddItem(11, 5);
            this.AddItem(239, 5);
            this.AddItem(189, 5);
            this.AddItem(190, 5);
            this.AddItem(84, 5);
            this.AddItem(241, 5);
            this.AddItem(92, 5);
            this.AddItem(67, 5);
            this.AddItem(107, 5);
        }
    }

    /// <summary>
    /// Creates exactly capacity slots, all holding the empty entry. itemCountList is not assigned
    /// here.
    /// </summary>
    public FurnaturePackage(int capacity) {
        this.currentCapacity = FurnaturePackage.MAX_CAPACITY;
        this.currentCapacity = capacity;
        this.furnatureEntrys = new ItemPackageEntry[capacity];

        for (int index = 0; index < capacity; ++index) {
            this.furnatureEntrys[index] = ItemPackageEntry.emptyPackageEntry;
        }
    }

    /// <summary>
    /// Returns the first slot from 6 holding id, or -1. It scans the full array and reads .id
    /// directly, so every slot it reaches must hold an entry.
    /// </summary>
    public int AddItemIndex(int id) {
        for (int index = FurnaturePackage.SHORT_BAR_COUNT; index < this.furnatureEntrys.Length; ++index) {
            if (this.furnatureEntrys[index].id == id) {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns how many of count were stored; any part without room is not kept. Example: stacks of
    /// 150 and 145 with a count of 20 add 0 and then 5, and put 15 into the first free slot,
    /// returning 20.
    /// </summary>
    public int AddItem(int id, int count, int durability = -1) {
        if (count <= 0) {
            return 0;
        }
        int itemMaxDurability = -1;
        // Durability applies only to Tool and Armor items; for everything else the maximum stays
        // -1 and no durability is written.
        ItemCommonProperty itemProperty = Item.GetItemProperty(id);
        if (itemProperty != null && (itemProperty.itemType == ItemType.Tool || 
            itemProperty.itemType == ItemType.Armor)) {
            itemMaxDurability = (itemProperty as ItemToolProperty).durability;
        }
        Item item = Item.GetItem(id);
        // An id with no Item is treated as stackable.
        bool canOverlap = item == null || item.canOverlap;
        int addedNum = 0;
        int emptyIndex = -1;
        for (int index = FurnaturePackage.SHORT_BAR_COUNT; index < this.currentCapacity; ++index) {
            if (this.furnatureEntrys[index] == null || furnatureEntrys[index].id < 0) {
                if (emptyIndex == -1) {
                    emptyIndex = index;
                }
            }
            if (furnatureEntrys[index] != null && furnatureEntrys[index].id == id) {
                if (canOverlap) {
                    // A matching entry left with a count of 0, as RemoveItem leaves it, gets fresh
                    // durability from the argument or from the maximum.
                    if (itemMaxDurability > 0 && furnatureEntrys[index].count == 0) {
                        furnatureEntrys[index].durability = ((durability < 0) ? itemMaxDurability : durability);
                        furnatureEntrys[index].maxDurability = itemMaxDurability;
                    }
                    // Adds everything if the stack stays at or below 150. Otherwise it fills the
                    // stack to 150 and keeps the rest for later matches or for new slots.
                    if (furnatureEntrys[index].count + count <= 150) {
                        this.furnatureEntrys[index].count += count;
                        this.itemCountList[id] += count;
                        addedNum += count;
                        count = 0;
                    } else {
                        int leftCapacity = 150 - furnatureEntrys[index].count;
                        this.furnatureEntrys[index].count += leftCapacity;
                        this.itemCountList[id] += leftCapacity;
                        count -= leftCapacity;
                        addedNum += leftCapacity;
                    }
                    if (count <= 0) {
                        return addedNum;
                    }
                }
            }
        }
        // With no free slot, whatever the stacks could not take is not added.
        if (emptyIndex >= 0) {
            while (count > 0) {
                ItemPackageEntry itemPackageEntry = new ItemPackageEntry();
                itemPackageEntry.id = id;
                // Each new entry holds at most 150, and only 1 for a non-stackable item, one entry
                // per free slot.
                int setCount = (count > 150) ? 150 : count;
                if (!canOverlap && setCount > 0) {
                    setCount = 1;
                }
                itemPackageEntry.count = setCount;
                if (itemMaxDurability > 0) {
                    itemPackageEntry.durability = ((durability < 0) ? itemMaxDurability : durability);
                    itemPackageEntry.maxDurability = itemMaxDurability;
                }
                this.itemCountList[id] += setCount;
                // A fresh entry replaces the slot's content, so the shared empty entry is left
                // unmodified.
                this.furnatureEntrys[emptyIndex] = itemPackageEntry;
                count -= setCount;
                addedNum += setCount;
                // Searches onward for the next free slot; earlier slots are not revisited.
                int searchStart = emptyIndex + 1;
                emptyIndex = -1;
                for (int index2 = searchStart; index2 < this.currentCapacity; ++index2) {
                    if (furnatureEntrys[index2] == null || furnatureEntrys[index2].id < 0) {
                        if (emptyIndex == -1) {
                            emptyIndex = index2;
                            break;
                        }
                    }
                }
                // No free slot is left, so the partial amount is returned.
                if (emptyIndex < 0) {
                    return addedNum;
                }
            }
        }
        return addedNum;
    }

    /// <summary>
    /// Adjusts only the total for itemID, not any slot. Nothing happens when the list is null.
    /// </summary>
    public void AddItemCount(int itemID, int count)
    {
        if (this.itemCountList != null) {
            this.itemCountList[itemID] += count;
        }
    }

    /// <summary>
    /// Dry run of AddItem returning how many would not fit. Like AddItem, it scans from slot 6, and
    /// it changes nothing.
    /// </summary>
    public int CheckPackageCapacityForAddItem(int id, int count) {
        if (count > 0) {
            Item item = Item.GetItem(id);
            bool canOverlap = (item == null || item.canOverlap);
            int emptyIndex = -1;
            for (int i = FurnaturePackage.SHORT_BAR_COUNT; i < this.currentCapacity; i++) {
                if (this.furnatureEntrys[i] == null || furnatureEntrys[i].id < 0) {
                    if (emptyIndex == -1) {
                        emptyIndex = i;
                    }
                }
                if (furnatureEntrys[i] != null && furnatureEntrys[i].id == id) {
                    if (canOverlap) {
                        // Uses the same top-up rule as AddItem, lowering count instead of changing
                        // stacks.
                        if (furnatureEntrys[i].count + count <= 150) {
                            count = 0;
                        } else {
                            int leftCapacity = 150 - furnatureEntrys[i].count;
                            count -= leftCapacity;
                        }
                        if (count <= 0) {
                            return count;
                        }
                    }
                }
            }
            // With no free slot, the remainder after topping up is returned.
            if (emptyIndex < 0) {
                return count;
            }
            // Uses one free slot per 150 items, or per single non-stackable item. Example: a
            // non-stackable item with a count of 3 and one free slot returns 2.
            while (count > 0) {
                int setCount = (count > 150) ? 150 : count;
                if (!canOverlap && setCount > 0) {
                    setCount = 1;
                }
                count -= setCount;
                int searchStart = emptyIndex + 1;
                emptyIndex = -1;
                for (int i = searchStart; i < this.currentCapacity; i++) {
                    if (furnatureEntrys[i] == null || furnatureEntrys[i].id < 0) {
                        if (emptyIndex == -1) {
                            emptyIndex = i;
                            break;
                        }
                    }
                }
                if (emptyIndex < 0) {
                    return count;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Empties occupied slots below currentCapacity and leaves the totals in itemCountList as they
    /// are.
    /// </summary>
    public void Clear() {
        for (int i = 0; i < this.currentCapacity; i++) {
            if (furnatureEntrys[i] != null && furnatureEntrys[i].id >= 0) {
                this.furnatureEntrys[i] = ItemPackageEntry.emptyPackageEntry;
            }
        }
    }

    /// <summary>
    /// Starting at slot 0, drops each occupied stack with its durability at the player's position,
    /// zeroes that id's total and empties the slot. It then empties the hand and calls
    /// uiPlaying.RefreshShortPackage.
    /// </summary>
    public void DropoutAllItems()
    {
        for (int i = 0; i < this.currentCapacity; ++i) {
            if (this.furnatureEntrys[i] != null && this.furnatureEntrys[i].id >= 0) {
                MonoInstance<FallObjectController>.instance.DropoutItem(
                    MonoInstance<World>.instance.player.pos, this.furnatureEntrys[i].id, 
                    this.furnatureEntrys[i].count, this.furnatureEntrys[i].durability);
                this.itemCountList[this.furnatureEntrys[i].id] = 0;
                this.furnatureEntrys[i] = ItemPackageEntry.emptyPackageEntry;
            }
        }
        MonoInstance<World>.instance.handHolder.SetHoldItem(ItemPackageEntry.emptyPackageEntry, false);
        MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
    }

    /// <summary>
    /// Adds one slot only while currentCapacity is below 55. The platform call and the items tab
    /// rebuild happen on every call.
    /// </summary>
    public void Expand() {
        if (this.currentCapacity < 55) {
            this.currentCapacity++;
        }
        Platform.FlurryInventorySlot(this.currentCapacity);
        MonoInstance<GameSceneController>.instance.uiTabItems.InstanceNewItems();
    }

    /// <summary>
    /// From 55 upward it reads expandMoneyType at the last index of expandPrice, so expandMoneyType
    /// must be at least as long as expandPrice.
    /// </summary>
    public MoneyType GetExpandMoneyType() {
        if (this.currentCapacity < 55) {
            return expandMoneyType[this.currentCapacity];
        }
        return expandMoneyType[FurnaturePackage.expandPrice.Length - 1];
    }

    /// <summary>
    /// Reads the price at index currentCapacity below 56, and the last price otherwise. Example: a
    /// capacity of 40 reads expandPrice[40].
    /// </summary>
    public int GetExpandPrice() {
        if (this.currentCapacity < 56) {
            return FurnaturePackage.expandPrice[this.currentCapacity];
        }
        return FurnaturePackage.expandPrice[FurnaturePackage.expandPrice.Length - 1];
    }

    /// <summary>
    /// Returns the cached total with no recount and no tutorial check.
    /// </summary>
    public int GetItemCount(int id)
    {
        return this.itemCountList[id];
    }

    /// <summary>
    /// Returns null for any index outside 0 to currentCapacity - 1, so slot 62 of the default bag
    /// is unreachable here.
    /// </summary>
    public ItemPackageEntry GetItemPackageEntry(int index) {
        if (index >= 0 && index < this.currentCapacity) {
            return this.furnatureEntrys[index];
        }
        return null;
    }

    /// <summary>
    /// Checks only the cached total.
    /// </summary>
    public bool IsItemEnough(int id, int count) {
        return this.itemCountList[id] >= count;
    }

    /// <summary>
    /// Zeroes all totals and leaves the slots unchanged.
    /// </summary>
    public void RemoveAllItemCount()
    {
        System.Array.Clear(this.itemCountList, 0, this.itemCountList.Length);
    }

    /// <summary>
    /// Removes the smaller of the entry's count and count, and returns it. An entry reaching 0 goes
    /// to handHolder.HandleRemoveItem and stays in its slot with a count of 0; a tool or armor
    /// entry with items left gets its durability reset to the item's maximum.
    /// </summary>
    public int RemoveItem(ItemPackageEntry itemEntry, int count) {
        if (itemEntry == null) {
            return 0;
        }
        int removed = UnityEngine.Mathf.Min(itemEntry.count, count);
        this.itemCountList[itemEntry.id] -= removed;
        itemEntry.count -= removed;
        if (itemEntry.count <= 0) {
            MonoInstance<World>.instance.handHolder.HandleRemoveItem(itemEntry);
            return removed;
        }
        ItemCommonProperty itemProperty = Item.GetItemProperty(itemEntry.id);
        if (itemProperty != null && (itemProperty.itemType == ItemType.Tool || 
            itemProperty.itemType == ItemType.Armor)) {
            itemEntry.durability = (itemProperty as ItemToolProperty).durability;
        }
        return removed;
    }

    /// <summary>
    /// Takes from each matching entry, starting at slot 0, until count is covered. A shortfall is
    /// not reported.
    /// </summary>
    public void RemoveItem(int id, int count) {
        for (int index = 0; index < this.currentCapacity; ++index) {
            if (furnatureEntrys[index] != null && furnatureEntrys[index].id == id) {
                count -= this.RemoveItem(furnatureEntrys[index], count);
                if (count <= 0) {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Subtracts from the cached total and clamps it at 0. A null list is skipped.
    /// </summary>
    public void RemoveItemCount(int itemID, int count) {
        if (this.itemCountList != null) {
            this.itemCountList[itemID] -= count;
            if (this.itemCountList[itemID] < 0) {
                this.itemCountList[itemID] = 0;
            }
        }
    }

    /// <summary>
    /// Puts entry in the slot. When resetItemCount is true and the entry has an id, its count is
    /// added to the total; nothing is subtracted for the entry it replaces.
    /// </summary>
    public void SetItemEntry(int index, ItemPackageEntry entry, bool resetItemCount = true) {
        this.furnatureEntrys[index] = entry;
        if (resetItemCount && entry != null && entry.id >= 0) {
            this.itemCountList[entry.id] += entry.count;
        }
    }

    /// <summary>
    /// Moves non-null entries down into null slots from slot 6, keeping their order; empty-entry
    /// slots are not treated as gaps. checkIndex never moves back. Example: 6 X, 7 null, 8 null, 9
    /// Y become 6 X, 7 Y, 8 null, 9 null.
    /// </summary>
    public void SortPackage() {
        int checkIndex = 0;
        for (int index = FurnaturePackage.SHORT_BAR_COUNT; index < this.currentCapacity - 1; ++index) {
            if (this.furnatureEntrys[index] != null) {
                continue;
            }
            if (checkIndex < index + 1) {
                checkIndex = index + 1;
            }
            bool allNull = true;
            for (int j = checkIndex; j < this.currentCapacity; ++j) {
                if (furnatureEntrys[j] != null) {
                    checkIndex = j + 1;
                    this.furnatureEntrys[index] = this.furnatureEntrys[j];
                    this.furnatureEntrys[j] = null;
                    allNull = false;
                    break;
                }
            }
            // No entry lies past the gap, so the scan ends.
            if (allNull) {
                break;
            }
        }
    }

    /// <summary>
    /// Sets position index1 (below 6) of World.itemPackage.itemEntrys to the entry in slot index2.
    /// Any position already holding that same entry object is cleared first, and entries with an id
    /// of 0 or below are not placed.
    /// </summary>
    public void SwitchItem(int index1, int index2) {
        if (index1 < this.currentCapacity && index1 < FurnaturePackage.SHORT_BAR_COUNT && index2 >= 0 && index2 < this.currentCapacity) {
            for (int index = 0; index < FurnaturePackage.SHORT_BAR_COUNT; ++index) {
                if (MonoInstance<World>.instance.itemPackage.itemEntrys[index] ==
                    this.furnatureEntrys[index2]) {
                    MonoInstance<World>.instance.itemPackage.itemEntrys[index] = ItemPackageEntry.emptyPackageEntry;
                }
            }
            if (this.furnatureEntrys[index2].id > 0) {
                MonoInstance<World>.instance.itemPackage.itemEntrys[index1] = this.furnatureEntrys[index2];
            }
        }
    }
}
