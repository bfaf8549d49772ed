/*
 * Player inventory made of a slot array plus itemCountList, a running total per item id that count
 * checks read instead of scanning slots. Slots 0 to 5 form the short bar, and AddItem and its
 * capacity check use only slots from 6 up to currentCapacity. A slot counts as empty when it is
 * null or holds an entry with a negative id. Many empty slots share the single
 * ItemPackageEntry.emptyPackageEntry object, so AddItem fills a slot by storing a new entry.
 * Clear, ClearItemForId and SortPackage change slots without touching itemCountList.
 */
using UnityEngine;
using System;

public class ItemPackage {

    /// <summary>
    /// Sizes itemCountList, so item ids must be below 1024.
    /// </summary>
    public const int MAX_ITEM_COUNT = 1024;
    public const int MAX_CAPACITY = 77;
    public const int INIT_CAPACITY = 30;
    public const int SHORT_BAR_COUNT = 6;
    private const int MAX_OVERLAP_COUNT = 77;

    public ItemPackageEntry[] itemEntrys;
	
    public int[] itemCountList;
	
    public int currentCapacity = 77;
	
    /// <summary>
    /// Indexed by currentCapacity in GetExpandPrice, so it needs at least 56 entries to cover
    /// capacities up to 55.
    /// </summary>
    public static int[] expandPrice;
	
    public static MoneyType[] expandMoneyType;
	
    public static int IsSelected=0;

    /// <summary>
    /// Uses all 77 slots, allocates the totals and fills every slot with the shared empty entry
    /// before adding the starting set. Id 78 is added twice: the second call tops its stack up to
    /// 150 and puts the remaining 130 in a new slot.
    /// </summary>
    public ItemPackage()
    {
        currentCapacity = MAX_CAPACITY;
        itemEntrys = new ItemPackageEntry[MAX_CAPACITY];
        itemCountList = new int[MAX_ITEM_COUNT];
        for (int i = 0; i < MAX_CAPACITY; i++)
        {
            itemEntrys[i] = ItemPackageEntry.emptyPackageEntry;
        }
        if (!MonoInstance<World>.instance.isTutorial)
        {
            AddItem(129, 140);
            AddItem(137, 140);
            AddItem(128, 140);
            AddItem(144, 140);
            AddItem(152, 140);
            AddItem(4, 140);
            AddItem(5, 140);
            AddItem(1, 140);
            AddItem(161, 140);
            AddItem(167, 140);
            AddItem(159, 140);
            AddItem(135, 140);
            AddItem(134, 140);
            AddItem(150, 140);
            AddItem(166, 140);
            AddItem(182, 140);
            AddItem(78, 140);
            AddItem(141, 140);
            AddItem(157, 140);
            AddItem(173, 140);
            AddItem(172, 140);
            AddItem(180, 140);
            AddItem(123, 140);
            AddItem(140, 140);
            AddItem(139, 140);
            AddItem(163, 140);
            AddItem(171, 140);
            AddItem(130, 140);
            AddItem(138, 140);
            AddItem(162, 140);
            AddItem(170, 140);
            AddItem(178, 140);
            AddItem(94, 140);
            AddItem(73, 140);
            AddItem(89, 140);
            AddItem(97, 140);
            AddItem(80, 140);
            AddItem(88, 140);
            AddItem(64, 140);
            AddItem(96, 140);
            AddItem(71, 140);
            AddItem(70, 140);
            AddItem(87, 140);
            AddItem(103, 140);
            AddItem(111, 140);
            AddItem(62, 140);
            AddItem(78, 140);
            AddItem(102, 140);
            AddItem(118, 140);
            AddItem(104, 140);
            AddItem(69, 140);
            AddItem(117, 140);
            AddItem(66, 140);
            AddItem(91, 140);
            AddItem(99, 140);
            AddItem(160, 140);
            AddItem(12, 5);
        }
    }

    /// <summary>
    /// 以自定义数量初始化一个Package
    /// </summary>
    /// <param name="capacity"></param>
    public ItemPackage(int capacity)
    {
        // itemCountList stays null here; AddItemCount and RemoveItemCount check for that and do
        // nothing, while AddItem and GetItemCount index it directly.
        currentCapacity = INIT_CAPACITY;
        currentCapacity = capacity;
        itemEntrys = new ItemPackageEntry[capacity];
        for (int i = 0; i < capacity; i++)
        {
            itemEntrys[i] = ItemPackageEntry.emptyPackageEntry;
        }
    }

    /// <summary>
    /// 从第6个格子开始查找该物品所在的格子，找不到返回-1
    /// </summary>
    /// <param name="id"></param>
    public int AddItemIndex(int id)
    {
        // Scans up to the array length rather than currentCapacity, and returns the first matching
        // slot even if its count is 0.
        for (int i = SHORT_BAR_COUNT; i < itemEntrys.Length; i++)
        {
            if (itemEntrys[i].id == id)
            {
                return i;
            }

        }
        return -1;
    }
    /// <summary>
    /// 在背包前6个格子是物品栏，从第6个格子及以下的格子，只要有空位就会放进去
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    /// <param name="durability"></param>
    public int AddItem(int id, int count, int durability = -1)
    {
        // Works in two passes. First, every stack of the same id from slot 6 to currentCapacity is
        // topped up to 150. Then the remainder goes into empty slots, starting from the first one
        // seen during that scan. Adding 30 to a stack of 140 puts 10 there and 20 in the first
        // empty slot. The return value is the number added, which is less than count when slots
        // run out.
        if (count <= 0)
        {
            return 0;
        }

        int maxDurability = -1;
        // Only tools/weapons and armor get a max durability; when Item.GetItemProperty and
        // Item.GetItem give null, the id is handled as stackable and without durability.
        ItemCommonProperty property = Item.GetItemProperty(id);
        if (property != null)
        {
            if (property.itemType == ItemType.ToolWeapons || property.itemType == ItemType.Armor)
            {
                maxDurability = ((ItemToolProperty)property).durability;
            }
        }

        Item item = Item.GetItem(id);
        
        bool canOverlap = item == null || item.canOverlap;

        int addedCount = 0;
        int tmpAvailableIndex = -1;
        for (int i = ItemPackage.SHORT_BAR_COUNT; i < currentCapacity; i++)
        {
            if (itemEntrys[i] == null || itemEntrys[i].id < 0)//找到的空白添加到临时变量里，要是后面没空了会用的
            {
                if (tmpAvailableIndex == -1)
                {
                    tmpAvailableIndex = i;
                }
            }

            if (itemEntrys[i] != null && itemEntrys[i].id == id)//找到相同ID物品
            {
                if (canOverlap)//要是可以堆叠，就堆叠了
                {
                    // A matching stack at count 0, which RemoveItem leaves for most ids, gets
                    // fresh durability before it grows.
                    if (maxDurability > 0 && itemEntrys[i].count == 0)
                    {
                        itemEntrys[i].durability = (durability < 0 ? maxDurability : durability);
                        itemEntrys[i].maxDurability = maxDurability;
                    }

                    if (itemEntrys[i].count + count <= 150)
                    {
                        itemEntrys[i].count += count;
                        itemCountList[id] += count;
                        addedCount += count;
                        count = 0;
                    }
                    else
                    {
                        int left = 150 - itemEntrys[i].count;
                        itemEntrys[i].count += left;
                        itemCountList[id] += left;
                        count -= left;
                        addedCount += left;
                    }

                    if (count <= 0)
                    {
                        return addedCount;
                    }
                }
            }
        }

        // Each new slot gets up to 150, or exactly 1 for items that cannot stack, so three
        // non-stacking tools take three slots. After each slot, the next empty one is searched
        // from just past it, and the method returns early when none is left.
        if (tmpAvailableIndex >= 0)
        {
            while (count > 0)
            {
                ItemPackageEntry entry = new ItemPackageEntry();
                entry.id = id;
                int tmpCount = count > 150 ? 150 : count;
                if (!canOverlap)
                {
                    if (tmpCount > 0)
                    {
                        tmpCount = 1;
                    }
                }
                entry.count = tmpCount;
                if (maxDurability > 0)
                {
                    entry.durability = (durability < 0 ? maxDurability : durability);
                    entry.maxDurability = maxDurability;
                }
                itemCountList[id] += tmpCount;
                itemEntrys[tmpAvailableIndex] = entry;
                count -= tmpCount;
                addedCount += tmpCount;
                int backupIndex = tmpAvailableIndex + 1;
                tmpAvailableIndex = -1;
                for (int i = backupIndex; i < currentCapacity; i++)
                {
                    if (itemEntrys[i] == null || itemEntrys[i].id < 0)
                    {
                        if (tmpAvailableIndex == -1)
                        {
                            tmpAvailableIndex = i;
                            break;
                        }
                    }
                }
                if (tmpAvailableIndex < 0)
                {
                    return addedCount;
                }
            }
        }
        return addedCount;
    }

    /// <summary>
    /// 增加数量
    /// </summary>
    public void AddItemCount(int itemID, int count)
    {
        if (itemCountList != null)
        {
            itemCountList[itemID] += count;
        }
    }

    /// <summary>
    /// Dry run of AddItem that changes nothing. Returns how many of count would not fit; 0 means
    /// all fit. Like AddItem, it skips the short bar slots, which only link entries held elsewhere.
    /// </summary>
    public int CheckPackageCapacityForAddItem(int id, int count)
    {
        // Follows AddItem step by step with the same 150 cap and one-per-slot rule, so the two
        // must change together. For example, 200 of a stackable id with no existing stack and one
        // empty slot returns 50.
        if (count > 0)
        {
            Item item = Item.GetItem(id);
            bool canOverlap = item == null || item.canOverlap;
            int tmpAvailableIndex = -1;
            for (int i = SHORT_BAR_COUNT; i < currentCapacity; i++)
            {
                if (itemEntrys[i] == null || itemEntrys[i].id < 0)//找到的空白添加到临时变量里，要是后面没空了会用的
                {
                    if (tmpAvailableIndex == -1)
                    {
                        tmpAvailableIndex = i;
                    }
                }

                if (itemEntrys[i] != null && itemEntrys[i].id == id)//找到相同ID物品
                {
                    if (canOverlap)//要是可以堆叠，就堆叠了
                    {
                        if (itemEntrys[i].count + count <= 150)
                        {
                            count = 0;
                        }
                        else
                        {
                            int left = 150 - itemEntrys[i].count;
                            count -= left;
                        }

                        if (count <= 0)
                        {
                            return count;
                        }
                    }
                }
            }

            if (tmpAvailableIndex < 0)
            {
                return count;
            }
            while (count > 0)
            {
                int tmpCount = count > 150 ? 150 : count;
                if (!canOverlap)
                {
                    if (tmpCount > 0)
                    {
                        tmpCount = 1;
                    }
                }

                count -= tmpCount;
                int backupIndex = tmpAvailableIndex + 1;
                tmpAvailableIndex = -1;
                for (int i = backupIndex; i < currentCapacity; i++)
                {
                    if (itemEntrys[i] == null || itemEntrys[i].id < 0)
                    {
                        if (tmpAvailableIndex == -1)
                        {
                            tmpAvailableIndex = i;
                            break;
                        }
                    }
                }
                if (tmpAvailableIndex < 0)
                {
                    return count;
                }
            }
        }
        return count;
    }


    /// <summary>
    /// 清除背包
    /// </summary>
    public void Clear()
    {
        // Only slots that hold a real entry are reset, and itemCountList is left as it is.
        for (int i = 0; i < currentCapacity; i++)
        {
            if (itemEntrys[i] != null && itemEntrys[i].id >= 0)
            {
                itemEntrys[i] = ItemPackageEntry.emptyPackageEntry;
            }
        }
    }

    /// <summary>
    /// 死亡则口袋物品掉落
    /// </summary>
    public void DropoutAllItems()
    {
        for (int i = 0; i < currentCapacity; i++)
        {
            if (itemEntrys[i] != null && itemEntrys[i].id >= 0)
            {
                // Short bar slots only link entries that a package slot holds, so they are emptied
                // without a drop of their own.
                if (i >= SHORT_BAR_COUNT)
                {
                    // Drops the stack at the player's position with its durability and zeroes that
                    // id's total before the slot is emptied.
                    MonoInstance<FallObjectController>.instance.DropoutItem(MonoInstance<World>.instance.player.pos, itemEntrys[i].id, itemEntrys[i].count, itemEntrys[i].durability);
                    itemCountList[itemEntrys[i].id] = 0;
                }
                itemEntrys[i] = ItemPackageEntry.emptyPackageEntry;
            }
        }

		// Runs once every slot is empty: it clears the hand and refreshes the short bar.
		MonoInstance<World>.instance.handHolder.SetHoldItem(ItemPackageEntry.emptyPackageEntry,false);
        MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
    }

    //改变物品耐久度
    public void AddItemDurability()
    {
        // The entry comes from the world's package, while the total is added on this instance; an
        // index outside the capacity gives null there.
        ItemPackageEntry itemEntry = MonoInstance<World>.instance.itemPackage.GetItemPackageEntry(UIPlayingItemButtonEvent.currentIndex);
        // Resets the entry at the selected UI index to full durability and adds one to its count
        // and to the item total.
        itemEntry.durability = itemEntry.maxDurability;
        itemEntry.count++;
        AddItemCount(itemEntry.id, 1);
        NewUIPlaying._instance.RefreshShortPackage();
        if (MonoInstance<GameSceneController>.instance.uiPackage.gameObject.activeSelf)
        {
            MonoInstance<GameSceneController>.instance.newUITabTool.RefreshPackage();
        }
    }
    //增加物品个数
    public void AddItemNumber()
    {
        ItemPackageEntry itemEntry = MonoInstance<World>.instance.itemPackage.GetItemPackageEntry(UIPlayingItemButtonEvent.currentIndex);
        // oldCount lets the total grow by exactly the amount added to the entry.
        int oldCount = itemEntry.count;
        // Items priced 2500 or 500 get the count set in the icon factory; others get 150. The item
        // total grows by the same amount.
        if (MonoInstance<UIItemIconFactory>.instance.forPriceByid(itemEntry.id) == 2500 ||
            MonoInstance<UIItemIconFactory>.instance.forPriceByid(itemEntry.id) == 500)
        {
            itemEntry.count += MonoInstance<UIItemIconFactory>.instance.textureIDEntrys[MonoInstance<UIItemIconFactory>.instance.forIndexById(itemEntry.id)].count;
        }
        else
        {
            itemEntry.count += 150;
        }
        AddItemCount(itemEntry.id, itemEntry.count - oldCount);

        if (MonoInstance<GameSceneController>.instance.uiPackage.gameObject.activeSelf)
        {
            MonoInstance<GameSceneController>.instance.newUITabFlower.RefreshPackage();
            MonoInstance<GameSceneController>.instance.newUITabFood.RefreshPackage();
            MonoInstance<GameSceneController>.instance.newUITabFurniture.RefreshPackage();
            MonoInstance<GameSceneController>.instance.newUITabItems.RefreshPackage();
        }
        NewUIPlaying._instance.RefreshShortPackage();
    }

    public void Expand()
    {
        // Growth stops at 55; a package already above that, such as the 77 set by the default
        // constructor, keeps its size, but the report and the item tab rebuild still run.
        if (currentCapacity < 55)
        {
            currentCapacity++;
        }
        Platform.FlurryInventorySlot(currentCapacity);
        MonoInstance<GameSceneController>.instance.uiTabItems.InstanceNewItems();
    }

    public MoneyType GetExpandMoneyType()
    {
        // Reads entry currentCapacity, so capacity 30 gives entry 30; from 56 on it uses index
        // expandPrice.Length - 1.
        if (currentCapacity < 56)
        {
            return expandMoneyType[currentCapacity];
        }
        return expandMoneyType[expandPrice.Length - 1];
    }

    public int GetExpandPrice()
    {
        if (currentCapacity < 56)
        {
            // At capacity 30 this returns expandPrice[30]; from 56 on it returns the last price.
            return expandPrice[currentCapacity];
        }
        return expandPrice[expandPrice.Length - 1];
    }

    public int GetItemCount(int id)
    {
        // Reads the running total, not the slots, so the id must be below 1024.
        return itemCountList[id];
    }

    public ItemPackageEntry GetItemPackageEntry(int index)
    {
        if (index >= 0 && index < currentCapacity)
        {
            return itemEntrys[index];
        }
        return null;
    }

    public bool IsItemEnough(int id, int count)
    {
        // Compares against the total across all slots, so it can be true even when no single slot
        // holds count.
        return itemCountList[id] >= count;
    }

    public void RemoveAllItemCount()
    {
        Array.Clear(itemCountList, 0, itemCountList.Length);
    }

    public int RemoveItem(ItemPackageEntry itemEntry, int count)
    {
        if (itemEntry == null)
        {
            return 0;
        }
        // Takes at most what the entry holds and subtracts the same from the total, returning that
        // amount; asking for 5 from a stack of 3 removes 3.
        int removed = Mathf.Min(itemEntry.count, count);
        itemCountList[itemEntry.id] -= removed;
        itemEntry.count -= removed;
        // An emptied entry is reported to the hand holder. Ids 12 and 320 are then marked empty
        // with id -1, while other ids keep their id at count 0, which AddItem can later refill.
        if (itemEntry.count <= 0)//删掉了，要是这个item在物品栏里，需要检查一下（丢了的都是在物品栏的，因为背包物品不可移动）
        {
            MonoInstance<World>.instance.handHolder.HandleRemoveItem(itemEntry);
            if (itemEntry.id == 12 || itemEntry.id == 320)
            {
                itemEntry.id = -1;
            }
            return removed;
        }
        // When units remain, a tool or armor entry is reset to the property's durability.
        ItemCommonProperty property = Item.GetItemProperty(itemEntry.id);
        if (property != null)
        {
            if (property.itemType == ItemType.ToolWeapons || property.itemType == ItemType.Armor)
            {
                itemEntry.durability = ((ItemToolProperty)property).durability;
            }
        }
        return removed;
    }

    public void RemoveItem(int id, int count)
    {
        // Walks every slot, short bar included, taking from each matching entry until count is
        // used up; a request larger than what is held removes everything and ends at the last
        // slot.
        for (int i = 0; i < currentCapacity; i++)
        {
            if (itemEntrys[i] != null && itemEntrys[i].id == id)
            {
                count -= RemoveItem(itemEntrys[i], count);
                if (count <= 0)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 减少数量
    /// </summary>
    public void RemoveItemCount(int itemID, int count)
    {
        if (itemCountList != null)
        {
            // Clamped at 0, so removing more than the total leaves 0.
            itemCountList[itemID] -= count;
            if (itemCountList[itemID] < 0)
            {
                itemCountList[itemID] = 0;
            }
        }
    }

    public void SetItemEntry(int index, ItemPackageEntry entry, bool resetItemCount = true)
    {
        itemEntrys[index] = entry;
        // Adds the new entry's count to the total only when resetItemCount is true; the entry that
        // was in the slot before is not subtracted.
        if (resetItemCount && entry != null && entry.id >= 0)
        {
            itemCountList[entry.id] += entry.count;
        }
    }

    /// <summary>
    /// Closes gaps from slot 6 by moving later entries forward. Only null slots count as gaps, so
    /// slots holding the shared empty entry stay in place. lastGetIndex keeps the search moving
    /// forward: null, A, null, B in slots 6 to 9 become A, B, null, null, and the loop stops once
    /// nothing is left to move.
    /// </summary>
    public void SortPackage()
    {
        int lastGetIndex = 0;
        for (int i = SHORT_BAR_COUNT; i < currentCapacity - 1; i++)
        {
            if (itemEntrys[i] == null)
            {
                if (lastGetIndex < i + 1)
                {
                    lastGetIndex = i + 1;
                }
                bool allNull = true;
                for (int j = lastGetIndex; j < currentCapacity; j++)
                {
                    if (itemEntrys[j] != null)
                    {
                        lastGetIndex = j + 1;
                        itemEntrys[i] = itemEntrys[j];
                        itemEntrys[j] = null;
                        allNull = false;
                        break;
                    }
                }
                if (allNull)
                {
                    break;
                }//找不到非空的提前跳出
            }
        }
    }
    public void ClearItemForId(int id)
    {
        // Despite its name, id is a slot index checked against currentCapacity; the totals are not
        // changed.
        if (id >= 0 && id < currentCapacity && itemEntrys[id] != null && itemEntrys[id].id >= 0)
        {
            itemEntrys[id] = ItemPackageEntry.emptyPackageEntry;
        }
    }

    public void SwitchItem(int index1, int index2)
    {
        // index1 must be a short bar slot. Any short bar slot that already refers to the same
        // entry object as index2 is emptied first, so the entry ends up in at most one short bar
        // slot. The link is made only for ids above 0.
        if (index1 < currentCapacity && index1 < SHORT_BAR_COUNT && index2 >= 0 && index2 < currentCapacity)
        {
            for (int i = 0; i < SHORT_BAR_COUNT; i++)
            {
                if (itemEntrys[i] == itemEntrys[index2])
                {
                    itemEntrys[i] = ItemPackageEntry.emptyPackageEntry;
                }
            }
            if (itemEntrys[index2].id > 0)
            {
                itemEntrys[index1] = itemEntrys[index2];
            }
        }
    }
}
