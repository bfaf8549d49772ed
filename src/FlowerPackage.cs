/*
 * Holds inventory slot entries plus a running total per item id in itemCountList. Adds and sorting
 * skip the slots below SHORT_BAR_COUNT; adds first top up stacks of the same id to 150, then fill
 * empty slots in order, one unit per slot for non-stackable items. AddItem and the entry-based
 * RemoveItem change slot counts and totals together, while AddItemCount, RemoveItemCount and
 * SetItemEntry adjust the totals on their own.
 */
using UnityEngine;

public class FlowerPackage
{
	public const int MAX_ITEM_COUNT = 1024;
	public const int MAX_CAPACITY = 56;
	public const int INIT_CAPACITY = 30;
	public const int SHORT_BAR_COUNT = 6;
	private const int MAX_OVERLAP_COUNT = 64; //Item max is 150;
	
	public int currentCapacity = MAX_CAPACITY;
	public ItemPackageEntry[] flowerEntrys;
	public int[] itemCountList;
	
	/// <summary>
	/// Static tables indexed by currentCapacity; they must be assigned before GetExpandPrice or
	/// GetExpandMoneyType is called.
	/// </summary>
	public static int[] expandPrice;
	public static MoneyType[] expandMoneyType;
	public FlowerPackage()
	{
		currentCapacity = MAX_CAPACITY;
		flowerEntrys = new ItemPackageEntry[MAX_CAPACITY];
		itemCountList = new int[MAX_ITEM_COUNT];
		for (int i = 0; i < MAX_CAPACITY;i ++)
		{
			flowerEntrys[i] = ItemPackageEntry.emptyPackageEntry;
		}
		
		// Outside the tutorial, seeds 27 item ids with 5 each through AddItem, so they land from
		// slot SHORT_BAR_COUNT onward.
		if (!MonoInstance<World>.instance.isTutorial)
		{
			AddItem(41, 5);
			AddItem(26, 5);
			AddItem(25, 5);			
			AddItem(23, 5);
			AddItem(38, 5);
			AddItem(24, 5);
			AddItem(39, 5);
			AddItem(49, 5);
			AddItem(34, 5);
			AddItem(40, 5);
			AddItem(43, 5);
			AddItem(58, 5);
			AddItem(59, 5);
			AddItem(60, 5);
			AddItem(61, 5);
			AddItem(63, 5);
			AddItem(65, 5);
			AddItem(68, 5);
			AddItem(70, 5);			
			AddItem(72, 5);
			AddItem(74, 5);
			AddItem(75, 5);
			AddItem(76, 5);
			AddItem(77, 5);
			AddItem(79, 5);
			AddItem(8, 5);
			AddItem(42, 5);
		}
	}
	
	/// <summary>
	/// itemCountList stays null here; AddItemCount and RemoveItemCount check for that, while
	/// AddItem, GetItemCount and the remove paths index it directly.
	/// </summary>
	public FlowerPackage(int capacity)
	{
		currentCapacity = MAX_CAPACITY;
		currentCapacity = capacity;
		flowerEntrys = new ItemPackageEntry[capacity];
		for (int i = 0; i < capacity;i ++)
		{
			flowerEntrys[i] = ItemPackageEntry.emptyPackageEntry;
		}		
	}
	
	/// <summary>
	/// Returns the first slot at or after SHORT_BAR_COUNT holding this id, or -1; it scans the
	/// whole array rather than stopping at currentCapacity.
	/// </summary>
	public int AddItemIndex(int id)
	{
		for (int i = SHORT_BAR_COUNT; i < flowerEntrys.Length; i ++)
		{
			if (flowerEntrys[i].id == id)
			{
				return i;
			}
		}

		return -1;
	}

	
	/// <summary>
	/// Returns how many were placed, which can be fewer than count when slots run out. Example: 200
	/// of a stackable id with one stack of 100 puts 50 there to reach 150, and the remaining 150 go
	/// to the first empty slot.
	/// </summary>
	public int AddItem(int id, int count, int durability = -1)
	{
		if (count <= 0)
			return 0;

		// Only tools and armor get a positive maximum, so only their stacks get durability: the
		// given value, or the full maximum when durability is negative.
		int maxDurbility = -1;
		ItemCommonProperty _itemProperty = Item.GetItemProperty(id);
		if (_itemProperty != null)
		{
			if (_itemProperty.itemType == ItemType.Tool || _itemProperty.itemType == ItemType.Armor)
			{
				maxDurbility = (_itemProperty as ItemToolProperty).durability;
			}
		}
		
		Item _item = Item.GetItem(id);
		// Ids with no Item are treated as stackable.
		bool canOverlap = _item == null || _item.canOverlap;
		
		int _addItemCount = 0;
		int emptyIndex = -1;
		// One pass both records the first empty slot, meaning a null entry or a negative id, and
		// tops up matching stacks.
		for (int i = SHORT_BAR_COUNT; i < currentCapacity; i ++)
			{
				if (flowerEntrys[i] == null || flowerEntrys[i].id < 0)
				{
					if (emptyIndex == -1)
					{
						emptyIndex = i;
					}
				}
					
			if (flowerEntrys[i] != null && flowerEntrys[i].id == id)
			{
				if (canOverlap)
				{
					// A matching entry with count 0 has its durability set as if it were new.
					if (maxDurbility > 0 && flowerEntrys[i].count == 0)
					{
						flowerEntrys[i].durability = durability < 0 ? maxDurbility : durability;
						flowerEntrys[i].maxDurability = maxDurbility;
					}

					if (flowerEntrys[i].count + count <= 150)
					{
						//add no more space.
						flowerEntrys[i].count += count;
						itemCountList[id] += count;
						_addItemCount += count;
						count = 0;
					}
					else
					{
						int leftCapacity = 150 - flowerEntrys[i].count;
						flowerEntrys[i].count += leftCapacity;
						itemCountList[id] += leftCapacity;
						count -= leftCapacity;
						_addItemCount += leftCapacity;
					}

					if (count <= 0)
					{
						return _addItemCount;
					}
				}
			}
		}
		
		if (emptyIndex >= 0)
		{
			while (count > 0) //still have more to add.
			{
				ItemPackageEntry _itemPackageEntry = new ItemPackageEntry();
				_itemPackageEntry.id = id;
			
				int _slotCount = count > 150 ? 150 : count;
				// Non-stackable items take one unit per slot, so 3 of them need 3 empty slots.
				if (!canOverlap && _slotCount > 0)
				{
					_slotCount = 1;
				}
				_itemPackageEntry.count = _slotCount; 
				
				if (maxDurbility > 0)
				{
					_itemPackageEntry.durability = durability < 0 ? maxDurbility : durability;
					_itemPackageEntry.maxDurability = maxDurbility;
				}
				
				itemCountList[id] += _slotCount;
				
				flowerEntrys[emptyIndex] = _itemPackageEntry;
				
				count -= _slotCount;
				_addItemCount += _slotCount;
				
				// The search resumes after the slot just filled; when no empty slot remains, the
				// partial total is returned.
				int _searchStart = emptyIndex + 1;
				emptyIndex = -1;
				
				for (int i = _searchStart; i < currentCapacity; i ++)
				{
					if (flowerEntrys[i] == null || flowerEntrys[i].id < 0)
					{
						if (emptyIndex == -1)
						{
							emptyIndex = i;
							break;
						}
					}
				}
				
				if (emptyIndex < 0)
				{
					return _addItemCount;
				}
			}
		}
		return _addItemCount;
	}
	
	public void AddItemCount(int itemID, int count)
	{
		if (itemCountList != null)
		{
			itemCountList[itemID] += count;
		}
	}
	
	/// <summary>
	/// This mirrors AddItem without changing anything and returns how many would not fit; 0 means
	/// everything fits. Like AddItem, it skips the short-bar slots.
	/// </summary>
	public int CheckPackageCapacityForAddItem(int id, int count)
	{
		if (count <= 0)
			return count;

		Item _item = Item.GetItem(id);
		bool canOverlap = _item == null || _item.canOverlap;

		int emptyIndex = -1;
		for (int i = SHORT_BAR_COUNT; i < currentCapacity; i ++)
		{
			if (flowerEntrys[i] == null || flowerEntrys[i].id < 0)
			{
				if (emptyIndex == -1)
				{
					emptyIndex = i;
				}
			}
			
			if (flowerEntrys[i] != null && flowerEntrys[i].id == id)
			{
				if (canOverlap)
				{					
					if (flowerEntrys[i].count + count <= 150)
					{
						//add no more space.
						count = 0;
					}
					else
					{
						int leftCapacity = 150 - flowerEntrys[i].count;
						count -= leftCapacity;
					}
					
					if (count <= 0)
					{
						return count;
					}
				}
			}
		}
		
		if (emptyIndex < 0)
		{
			return count;
		}

		// For a non-stackable item with 3 left and 2 empty slots, each pass uses one slot, and 1
		// is returned as not fitting.
		while (count > 0) //still have more to add.
		{
			int _slotCount = count > 150 ? 150 : count;
			if (!canOverlap && _slotCount > 0)
			{
				_slotCount = 1;
			}
			
			count -= _slotCount;

			int _searchStart = emptyIndex + 1;
			emptyIndex = -1;
			
			for (int i = _searchStart; i < currentCapacity; i ++)
			{
				if (flowerEntrys[i] == null || flowerEntrys[i].id < 0)
				{
					if (emptyIndex == -1)
					{
						emptyIndex = i;
						break;
					}
				}
			}
			
			if (emptyIndex < 0)
			{
				return count;
			}
		}
		
		return count;
	}

	/// <summary>
	/// Empties occupied slots but leaves itemCountList unchanged; RemoveAllItemCount clears the
	/// totals.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < currentCapacity;i ++)
		{
			if (flowerEntrys[i] != null && flowerEntrys[i].id >= 0)
			{
				flowerEntrys[i] = ItemPackageEntry.emptyPackageEntry;
			}
		}
	}

	/// <summary>
	/// Throws each occupied slot's stack from the player's position in a random direction, zeroes
	/// that id's total and empties the slot, then clears the held item and refreshes the short bar.
	/// </summary>
	public void DropoutAllItems()
	{
		for (int i = 0; i < currentCapacity;i ++)
		{
			if (flowerEntrys[i] != null && flowerEntrys[i].id >= 0)
			{
				MonoInstance<FallObjectController>.instance.DropoutItem(MonoInstance<World>.instance.player.pos, 
				                                                        flowerEntrys[i].id, 
				                                                        flowerEntrys[i].count, 
				                                                        flowerEntrys[i].durability);
				
				itemCountList[flowerEntrys[i].id] = 0;
				flowerEntrys[i] = ItemPackageEntry.emptyPackageEntry;
			}
		}

		MonoInstance<World>.instance.handHolder.SetHoldItem(ItemPackageEntry.emptyPackageEntry, false);
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
	}
	
	/// <summary>
	/// Adds one slot up to MAX_CAPACITY, but still reports the capacity and rebuilds the item UI
	/// when already at the maximum.
	/// </summary>
	public void Expand()
	{
		if (currentCapacity < MAX_CAPACITY)
		{
			currentCapacity++;
		}
		Platform.FlurryInventorySlot(currentCapacity);
		MonoInstance<GameSceneController>.instance.uiTabItems.InstanceNewItems();
	}
	
	/// <summary>
	/// The next slot's money type and price are read at index currentCapacity; at the maximum, the
	/// entry at expandPrice's last index is used.
	/// </summary>
	public MoneyType GetExpandMoneyType()
	{
		if (currentCapacity < MAX_CAPACITY)
		{
			return expandMoneyType[currentCapacity];
		}
		return expandMoneyType[expandPrice.Length - 1];
	}
	
	public int GetExpandPrice()
	{
		if (currentCapacity < MAX_CAPACITY)
		{
			return expandPrice[currentCapacity];
		}
		return expandPrice[expandPrice.Length - 1];
	}

	/// <summary>
	/// Reads the running total for the id, not the slots.
	/// </summary>
	public int GetItemCount(int id)
	{
		return itemCountList[id];
	}

	public ItemPackageEntry GetItemPackageEntry (int index)
	{
		if (index >= 0 && index < currentCapacity)
		{
			return flowerEntrys[index];
		}
		
		return null;
	}

	public bool IsItemEnough(int id, int count)
	{
		return itemCountList[id] >= count;
	}

	public void RemoveAllItemCount()
	{
		System.Array.Clear(itemCountList, 0, itemCountList.Length);
	}
	
	/// <summary>
	/// Removes at most the entry's count; e.g. asking for 10 from a stack of 4 removes and returns
	/// 4. An emptied entry is passed to HandleRemoveItem; otherwise tool and armor durability is
	/// reset to the full maximum.
	/// </summary>
	public int RemoveItem(ItemPackageEntry itemEntry, int count)
	{
		if (itemEntry == null)
		{
			return 0;
		}

		int _removeCount = Mathf.Min(itemEntry.count, count);
		
		itemCountList[itemEntry.id] -= _removeCount;
		itemEntry.count -= _removeCount;
		if (itemEntry.count <= 0) //_remove
		{
			MonoInstance<World>.instance.handHolder.HandleRemoveItem(itemEntry);
			return _removeCount;
		}
		
		ItemCommonProperty _itemProperty = Item.GetItemProperty(itemEntry.id);
		if (_itemProperty != null)
		{
			if (_itemProperty.itemType == ItemType.Tool || _itemProperty.itemType == ItemType.Armor)
			{
				itemEntry.durability = (_itemProperty as ItemToolProperty).durability;
			}
		}
		
		return _removeCount;
	}
	
	/// <summary>
	/// Takes from slots in index order, short-bar slots included, until count is met or the slots
	/// run out.
	/// </summary>
	public void RemoveItem(int id, int count)
	{
		for (int i = 0; i < currentCapacity;i ++)
		{
			if (flowerEntrys[i] != null && flowerEntrys[i].id == id)
			{
				count -= RemoveItem(flowerEntrys[i], count);
				if (count <= 0)
				{
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Clamps the total at zero instead of letting it go negative.
	/// </summary>
	public void RemoveItemCount(int itemID, int count)
	{
		if (itemCountList != null)
		{
			itemCountList[itemID] -= count;
			if (itemCountList[itemID] < 0)
			{
				itemCountList[itemID] = 0;
			}
		}
	}
	
	/// <summary>
	/// Replaces the slot without taking the old entry's count off its total; with resetItemCount,
	/// the new entry's count is added to its id's total.
	/// </summary>
	public void SetItemEntry(int index, ItemPackageEntry entry, bool resetItemCount = true)
	{
		flowerEntrys[index] = entry;
		if (resetItemCount && entry != null && entry.id >= 0)
		{
			itemCountList[entry.id] += entry.count;
		}
	}

	/// <summary>
	/// Compacts the slots after SHORT_BAR_COUNT by moving each later non-null entry into the
	/// earliest null slot, keeping order; _beginIndex remembers where the next search starts. Only
	/// null counts as a gap here, unlike AddItem, which also treats entries with a negative id as
	/// empty.
	/// </summary>
	public void SortPackage()
	{
		int _beginIndex = 0;
		
		for (int i = SHORT_BAR_COUNT; i < currentCapacity - 1; i ++)
		{
			if (flowerEntrys[i] == null)
			{
				if (_beginIndex < i + 1)
				{
					_beginIndex = i + 1;
				}

				bool _finishFlag = true;
				for (int j = _beginIndex; j < currentCapacity; j++)
				{
					if (flowerEntrys[j] != null)
					{
						_beginIndex = j + 1;
						flowerEntrys[i] = flowerEntrys[j];
						flowerEntrys[j] = null;
						_finishFlag = false;
						break;
					}
				}

				if (_finishFlag)
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Only for index1 inside the short bar: clears any short-bar slot of the world itemPackage
	/// that holds the same entry object as index2, then puts that entry in slot index1 when its id
	/// is above 0.
	/// </summary>
	public void SwitchItem(int index1, int index2)
	{
		if (index1 < currentCapacity && index1 < SHORT_BAR_COUNT && index2 >= 0 && index2 < currentCapacity)
		{
			for (int i = 0; i < SHORT_BAR_COUNT; i ++)
			{
				if (MonoInstance<World>.instance.itemPackage.itemEntrys[i] == flowerEntrys[index2])
				{
					MonoInstance<World>.instance.itemPackage.itemEntrys[i] = ItemPackageEntry.emptyPackageEntry;
				}
			}
			
			if (flowerEntrys[index2].id > 0)
				MonoInstance<World>.instance.itemPackage.itemEntrys[index1] = flowerEntrys[index2];
		}
	}
}
