/// <summary>
/// Keeps an inventory of item stacks in a slot array, plus a running total per item id in
/// itemCountList so amounts can be checked without scanning slots. Items are added from slot
/// SHORT_BAR_COUNT (6) upward. AddItem first tops up matching stacks to 150 and then opens new
/// stacks in empty slots; CheckPackageCapacityForAddItem repeats that walk without writing
/// anything. Removal, dropping and SetItemEntry adjust the totals as they change slots, but Clear
/// does not. Expansion pricing reads the static expandPrice and expandMoneyType arrays, which must
/// be filled before those lookups, and several methods reach the MonoInstance&lt;World&gt; and
/// MonoInstance&lt;GameSceneController&gt; instances.
/// </summary>
public class FoodPackage {
    /// <summary>
    /// Length of itemCountList in the parameterless constructor, so any item id used with the count
    /// methods must be below 1024.
    /// </summary>
    public const int MAX_ITEM_COUNT = 1024;
    /// <summary>
    /// Slot count the parameterless constructor allocates, and the value it gives currentCapacity.
    /// </summary>
    public const int MAX_CAPACITY = 62;
    public const int INIT_CAPACITY = 30;
    /// <summary>
    /// AddItem, its dry run and AddItemIndex all start at this slot, and SwitchItem only accepts a
    /// first index below it.
    /// </summary>
    public const int SHORT_BAR_COUNT = 6;
    private const int MAX_OVERLAP_COUNT = 64;
    /// <summary>
    /// Slot array. AddItem treats a slot as free when it holds null or an entry with a negative id.
    /// </summary>
    public ItemPackageEntry[] foodEntrys;
    /// <summary>
    /// Per-id totals indexed by item id. The add and remove methods update them step by step
    /// instead of recounting; GetItemCount is the only method that recounts.
    /// </summary>
    public int[] itemCountList;

    /// <summary>
    /// Read at index currentCapacity by GetExpandPrice. It must be assigned before that method or
    /// GetExpandMoneyType is called.
    /// </summary>
    public static int[] expandPrice;

    /// <summary>
    /// Currency per capacity, indexed like expandPrice.
    /// </summary>
    public static MoneyType[] expandMoneyType;

    /// <summary>
    /// Upper bound for the add, remove, clear, drop and sort loops. AddItemIndex and GetItemCount
    /// run to the array length instead.
    /// </summary>
    public int currentCapacity = FoodPackage.MAX_CAPACITY;

    /// <summary>
    /// The default bag starts at full capacity. Outside the tutorial it is seeded with five each of
    /// eleven items.
    /// </summary>
    public FoodPackage() {
        this.currentCapacity = FoodPackage.MAX_CAPACITY;
        this.foodEntrys = new ItemPackageEntry[FoodPackage.MAX_CAPACITY];
        this.itemCountList = new int[FoodPackage.MAX_ITEM_COUNT];

        int index;
        for (index = 0; index < FoodPackage.MAX_CAPACITY; ++index) {
            // Every slot starts out holding the same emptyPackageEntry reference.
            this.foodEntrys[index] = ItemPackageEntry.emptyPackageEntry;
        }

        // Seeding goes through AddItem, so each id gets its own slot from 6 upward and its total
        // is recorded in itemCountList.
        if (!MonoInstance<World>.instance.isTutorial) {
            this.AddItem(282, 5);
            this.AddItem(284, 5);
            this.AddItem(322, 5);
            this.AddItem(319, 5);
            this.AddItem(320, 5);
            this.AddItem(321, 5);
            this.AddItem(346, 5);
            this.AddItem(306, 5);
            this.AddItem(345, 5);
            this.AddItem(290, 5);
            this.AddItem(316, 5);
        }
    }

    /// <summary>
    /// Sizes the slot array and currentCapacity to capacity and fills every slot with the empty
    /// entry. itemCountList is not assigned by this constructor.
    /// </summary>
    public FoodPackage(int capacity) {
        this.currentCapacity = FoodPackage.MAX_CAPACITY;
        this.currentCapacity = capacity;
        this.foodEntrys = new ItemPackageEntry[capacity];
        for (int index = 0; index < capacity; ++index) {
            this.foodEntrys[index] = ItemPackageEntry.emptyPackageEntry;
        }
    }

    /// <summary>
    /// Returns the first slot from 6 whose id matches, or -1. It scans to the array length and
    /// reads .id with no null check, so every slot it reaches must hold an entry.
    /// </summary>
    public int AddItemIndex(int id) {
        for (int index = FoodPackage.SHORT_BAR_COUNT; index < this.foodEntrys.Length; ++index) {
            if (this.foodEntrys[index].id == id) {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns how many of count were stored; any part that finds no room is not kept. The first
    /// loop tops up stacks of id to 150 and notes the first free slot, and the second part fills
    /// free slots. Example: a stack of 140 and a count of 25 put 10 on the stack and 15 into the
    /// first free slot, returning 25.
    /// </summary>
    public int AddItem(int id, int count, int durability = -1) {
        // A count of zero or less adds nothing and returns 0.
        if (count <= 0) {
            return 0;
        }
        int itemMaxDurability = -1;
        // Only Tool and Armor items carry durability. For anything else the maximum stays -1 and
        // the durability writes below are skipped.
        ItemCommonProperty itemProperty = Item.GetItemProperty(id);
        if (itemProperty != null && (itemProperty.itemType == ItemType.Tool || 
            itemProperty.itemType == ItemType.Armor)) {
            itemMaxDurability = (itemProperty as ItemToolProperty).durability;
        }
        Item item = Item.GetItem(id);
        // An id with no Item is treated as stackable.
        bool canOverlap = item == null || item.canOverlap;
        int addedCount = 0;
        int emptyIndex = -1;
        for (int index = SHORT_BAR_COUNT; index < this.currentCapacity; ++index) {
            if (this.foodEntrys[index] == null || foodEntrys[index].id < 0) {
                if (emptyIndex == -1) {
                    emptyIndex = index;
                }
            }
            if (foodEntrys[index] != null && foodEntrys[index].id == id) {
                if (canOverlap) {
                    // A matching entry with a count of 0, such as one emptied by RemoveItem, gets
                    // fresh durability. It comes from the argument, or from the item's maximum
                    // when the argument is negative.
                    if (itemMaxDurability > 0 && foodEntrys[index].count == 0) {
                        foodEntrys[index].durability = ((durability < 0) ? itemMaxDurability : durability);
                        foodEntrys[index].maxDurability = itemMaxDurability;
                    }
                    // If the whole count fits, it is added. Otherwise the stack is filled to 150
                    // and the rest carries on to later matches or to new slots.
                    if (foodEntrys[index].count + count <= 150) {
                        this.foodEntrys[index].count += count;
                        this.itemCountList[id] += count;
                        addedCount += count;
                        count = 0;
                    } else {
                        int leftCapacity = 150 - foodEntrys[index].count;
                        this.foodEntrys[index].count += leftCapacity;
                        this.itemCountList[id] += leftCapacity;
                        count -= leftCapacity;
                        addedCount += leftCapacity;
                    }
                    if (count <= 0) {
                        return addedCount;
                    }
                }
            }
        }
        // Without a free slot, whatever the stacks could not take is simply left out of the
        // returned amount.
        if (emptyIndex >= 0) {
            while (count > 0) {
                ItemPackageEntry itemPackageEntry = new ItemPackageEntry();
                itemPackageEntry.id = id;
                // Each new entry takes at most 150, or just 1 for a non-stackable item, so 3 of
                // such an item fill three slots.
                int setCount = (count > 150) ? 
                    150 : count;
                if (!canOverlap && setCount > 0) {
                    setCount = 1;
                }
                itemPackageEntry.count = setCount;
                if (itemMaxDurability > 0) {
                    itemPackageEntry.durability = ((durability < 0) ? itemMaxDurability : durability);
                    itemPackageEntry.maxDurability = itemMaxDurability;
                }
                this.itemCountList[id] += setCount;
                // A new entry object goes into the slot, so the shared empty entry that was there
                // is replaced, not changed.
                this.foodEntrys[emptyIndex] = itemPackageEntry;
                count -= setCount;
                addedCount += setCount;
                // The next free slot is searched for after this one only; earlier slots are not
                // revisited.
                int searchStart = emptyIndex + 1;
                emptyIndex = -1;
                for (int index = searchStart; index < this.currentCapacity; ++index) {
                    if (foodEntrys[index] == null || foodEntrys[index].id < 0) {
                        if (emptyIndex == -1) {
                            emptyIndex = index;
                            break;
                        }
                    }
                }
                // When slots run out, the partial amount is returned.
                if (emptyIndex < 0) {
                    return addedCount;
                }
            }
        }
        return addedCount;
    }

    /// <summary>
    /// Changes only the cached total, not any slot. Nothing happens when itemCountList is null.
    /// </summary>
    public void AddItemCount(int itemID, int count) {
        if (this.itemCountList != null) {
            this.itemCountList[itemID] += count;
        }
    }

    /// <summary>
    /// Dry run of AddItem that changes nothing and returns how many would not fit; 0 means all fit.
    /// Like AddItem, it looks at slots from 6, past the quick bar range. A count of zero or less
    /// comes back unchanged.
    /// </summary>
    public int CheckPackageCapacityForAddItem(int id, int count) {
        if (count > 0) {
            Item item = Item.GetItem(id);
            bool canOverlap = (item == null || item.canOverlap);
            int emptyIndex = -1;
            for (int index = SHORT_BAR_COUNT; index < this.currentCapacity; ++index) {
                if (foodEntrys[index] == null || foodEntrys[index].id < 0) {
                    if (emptyIndex == -1) {
                        emptyIndex = index;
                    }
                }
                if (foodEntrys[index] != null && foodEntrys[index].id == id) {
                    if (canOverlap) {
                        // Uses the same top-up rule as AddItem, but lowers count instead of
                        // changing stacks.
                        if (foodEntrys[index].count + count <= 150) {
                            count = 0;
                        } else {
                            int leftCapacity = 150 - foodEntrys[index].count;
                            count -= leftCapacity;
                        }
                        // Returns 0 here, because the else branch always leaves a positive count.
                        if (count <= 0) {
                            return count;
                        }
                    }
                }
            }
            // With no free slot, the remainder after topping up is what would not fit.
            if (emptyIndex < 0) {
                return count;
            }
            // Places one stack of up to 150 (or 1 if non-stackable) per free slot. Example: 400 of
            // a stackable item with two free slots leaves 400 - 150 - 150 = 100.
            while (count > 0) {
                int setCount = (count > 150) ? 150 : count;
                if (!canOverlap && setCount > 0) {
                    setCount = 1;
                }
                count -= setCount;
                int searchStart = emptyIndex + 1;
                emptyIndex = -1;
                for (int index = searchStart; index < this.currentCapacity; ++index) {
                    if (foodEntrys[index] == null || foodEntrys[index].id < 0) {
                        if (emptyIndex == -1) {
                            emptyIndex = index;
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
    /// Empties occupied slots below currentCapacity. itemCountList is not touched;
    /// RemoveAllItemCount is what zeroes the totals.
    /// </summary>
    public void Clear() {
        for (int index = 0; index < this.currentCapacity; ++index) {
            if (foodEntrys[index] != null && foodEntrys[index].id >= 0) {
                this.foodEntrys[index] = ItemPackageEntry.emptyPackageEntry;
            }
        }
    }

    /// <summary>
    /// Starting at slot 0, drops each occupied stack with its durability at the player's position,
    /// sets that id's total to 0 and empties the slot.
    /// </summary>
    public void DropoutAllItems() {
        for (int index = 0; index < this.currentCapacity; ++index) {
            if (foodEntrys[index] != null && foodEntrys[index].id >= 0) {
                MonoInstance<FallObjectController>.instance.DropoutItem(
                    MonoInstance<World>.instance.player.pos, 
                    foodEntrys[index].id, 
                    foodEntrys[index].count, 
                    foodEntrys[index].durability
                );
                this.itemCountList[foodEntrys[index].id] = 0;
                foodEntrys[index] = ItemPackageEntry.emptyPackageEntry;
            }
        }
        // The hand is emptied and uiPlaying.RefreshShortPackage is called even when nothing was
        // dropped.
        MonoInstance<World>.instance.handHolder.SetHoldItem(ItemPackageEntry.emptyPackageEntry, false);
        MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
    }

    /// <summary>
    /// Grows currentCapacity by one only while it is below 55. Platform.FlurryInventorySlot and the
    /// items tab rebuild run on every call.
    /// </summary>
    public void Expand() {
        if (this.currentCapacity < 55) {
            ++this.currentCapacity;
        }
        Platform.FlurryInventorySlot(this.currentCapacity);
        MonoInstance<GameSceneController>.instance.uiTabItems.InstanceNewItems();
    }

    /// <summary>
    /// At 55 or more it reads the last index of expandPrice, so expandMoneyType must be at least as
    /// long as expandPrice.
    /// </summary>
    public MoneyType GetExpandMoneyType() {
        if (this.currentCapacity < 55) {
            return FoodPackage.expandMoneyType[this.currentCapacity];
        }
        return FoodPackage.expandMoneyType[FoodPackage.expandPrice.Length - 1];
    }

    /// <summary>
    /// Reads index currentCapacity up to 55 and the last entry from 56 onward. Example: a capacity
    /// of 30 reads expandPrice[30].
    /// </summary>
    public int GetExpandPrice() {
        if (this.currentCapacity < 56) {
            return FoodPackage.expandPrice[this.currentCapacity];
        }
        return FoodPackage.expandPrice[FoodPackage.expandPrice.Length - 1];
    }

    /// <summary>
    /// Outside the tutorial, the cached total is replaced by the sum of the matching slots from 6
    /// onward before it is returned, when any slot holds the id.
    /// </summary>
    public int GetItemCount(int id) {
        if (!MonoInstance<World>.instance.isTutorial) {
            // The recount starts at the first matching slot from 6. With no match, the cached
            // total is returned unchanged.
            int index = this.AddItemIndex(id);
            if (index >= 0) {
                this.itemCountList[id] = 0;
                // This loop runs to the array length, past currentCapacity, and never looks at
                // slots 0 to 5.
                for (; index < this.foodEntrys.Length; ++index) {
                    if (this.foodEntrys[index].id == id) {
                        this.itemCountList[id] += this.foodEntrys[index].count;
                    }
                }
            }
        }
        // In the tutorial the cached total is returned as it stands.
        return this.itemCountList[id];
    }

    /// <summary>
    /// Any index outside 0 to currentCapacity - 1 returns null, even if the array is longer.
    /// </summary>
    public ItemPackageEntry GetItemPackageEntry(int index) {
        if (index >= 0 && index < this.currentCapacity) {
            return this.foodEntrys[index];
        }
        return null;
    }

    /// <summary>
    /// Compares against the cached total only, with no recount.
    /// </summary>
    public bool IsItemEnough(int id, int count) {
        return this.itemCountList[id] >= count;
    }

    /// <summary>
    /// Zeroes every cached total and leaves the slots unchanged.
    /// </summary>
    public void RemoveAllItemCount() {
        System.Array.Clear(this.itemCountList, 0, this.itemCountList.Length);
    }

    /// <summary>
    /// Removes the smaller of the entry's count and count, and returns that amount; an entry of 5
    /// with a count of 8 gives 5. An entry that reaches 0 is passed to handHolder.HandleRemoveItem
    /// and stays in its slot with a count of 0.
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
        // A tool or armor entry that still has items left has its durability set back to the
        // item's maximum.
        ItemCommonProperty itemProperty = Item.GetItemProperty(itemEntry.id);
        if (itemProperty != null && (itemProperty.itemType == ItemType.Tool || 
            itemProperty.itemType == ItemType.Armor)) {
            itemEntry.durability = (itemProperty as ItemToolProperty).durability;
        }
        return removed;
    }

    /// <summary>
    /// Goes through matching slots from 0, including slots below 6, until count is covered. If the
    /// slots hold too little, it stops and does not report the shortfall.
    /// </summary>
    public void RemoveItem(int id, int count) {
        for (int index = 0; index < this.currentCapacity; ++index) {
            if (foodEntrys[index] != null && foodEntrys[index].id == id) {
                // The overload's return lowers count, so later slots only give what is still owed.
                count -= this.RemoveItem(foodEntrys[index], count);
                if (count <= 0) {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Subtracts from the cached total and clamps it at 0. Nothing happens when the list is null.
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
    /// Stores entry in the slot as given. With resetItemCount, the entry's count is added to its
    /// id's total; nothing is subtracted for the entry it replaces.
    /// </summary>
    public void SetItemEntry(int index, ItemPackageEntry entry, bool resetItemCount = true) {
        this.foodEntrys[index] = entry;
        if (resetItemCount && entry != null && entry.id >= 0) {
            this.itemCountList[entry.id] += entry.count;
        }
    }

    /// <summary>
    /// Compacts slots from 6 by moving the next non-null entry into each null slot. Only null
    /// counts as a gap; slots holding the empty entry stay where they are. Example: 6 null, 7 A, 8
    /// null, 9 B become 6 A, 7 B, 8 null, 9 null.
    /// </summary>
    public void SortPackage() {
        int checkIndex = 0;
        for (int index = SHORT_BAR_COUNT; index < this.currentCapacity - 1; ++index) {
            if (this.foodEntrys[index] != null) {
                continue;
            }
            // checkIndex only moves forward, so entries that were already moved up are not picked
            // again.
            if (checkIndex < index + 1) {
                checkIndex = index + 1;
            }
            bool allNull = true;
            for (int j = checkIndex; j < this.currentCapacity; ++j) {
                if (this.foodEntrys[j] != null) {
                    checkIndex = j + 1;
                    this.foodEntrys[index] = this.foodEntrys[j];
                    this.foodEntrys[j] = null;
                    allNull = false;
                    break;
                }
            }
            // No entry remains past this gap, so the rest is already compact.
            if (allNull) {
                break;
            }
        }
    }

    /// <summary>
    /// Puts the entry at slot index2 into position index1 (below 6) of
    /// World.itemPackage.itemEntrys. Any position already holding that same entry is cleared first;
    /// entries with an id of 0 or below are not placed.
    /// </summary>
    public void SwitchItem(int index1, int index2) {
        if (index1 < this.currentCapacity && index1 < SHORT_BAR_COUNT && index2 >= 0 && index2 < this.currentCapacity) {
            for (int index = 0; index < SHORT_BAR_COUNT; ++index) {
                // This compares references, so it matches only the same entry object.
                if (MonoInstance<World>.instance.itemPackage.itemEntrys[index] == foodEntrys[index2]) {
                    MonoInstance<World>.instance.itemPackage.itemEntrys[index] = ItemPackageEntry.emptyPackageEntry;
                }
            }
            if (foodEntrys[index2].id > 0) {
                MonoInstance<World>.instance.itemPackage.itemEntrys[index1] = this.foodEntrys[index2];
            }
        }
    }
}
