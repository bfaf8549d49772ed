using UnityEngine;

/// <summary>
/// Bag of tools, like FoodPackage: indexes 0 to 5 stand for the quick bar, new tools go to slot 6
/// and above.
/// </summary>
public class ToolPackage
{
	public const int MAX_CAPACITY = 62;
	public const int SHORT_BAR_COUNT = 6;

	public ItemPackageEntry[] toolEntrys;

	public int currentCapacity = ToolPackage.MAX_CAPACITY;

	public ToolPackage()
	{
		this.currentCapacity = ToolPackage.MAX_CAPACITY;
		this.toolEntrys = new ItemPackageEntry[ToolPackage.MAX_CAPACITY];
		for (int i = 0; i < ToolPackage.MAX_CAPACITY; i++)
		{
			this.toolEntrys[i] = ItemPackageEntry.emptyPackageEntry;
		}
	}

	/// <summary>
	/// Returns how many were stored.
	/// </summary>
	public int AddItem(int id, int count, int durability = -1)
	{
		int maxDurability = -1;
		ItemCommonProperty property = Item.GetItemProperty(id);
		if (property != null && (property.itemType == ItemType.Tool || property.itemType == ItemType.Armor))
		{
			maxDurability = (property as ItemToolProperty).durability;
		}
		Item item = Item.GetItem(id);
		bool canOverlap = item == null || item.canOverlap;
		int addedCount = 0;
		// Stackable tools first fill a stack of the same id up to 150; the rest take empty slots,
		// one each for tools that do not stack.
		for (int i = ToolPackage.SHORT_BAR_COUNT; i < this.currentCapacity && count > 0 && canOverlap; i++)
		{
			if (this.toolEntrys[i] != null && this.toolEntrys[i].id == id)
			{
				int add = Mathf.Min(count, 150 - this.toolEntrys[i].count);
				this.toolEntrys[i].count += add;
				count -= add;
				addedCount += add;
			}
		}
		for (int i = ToolPackage.SHORT_BAR_COUNT; i < this.currentCapacity && count > 0; i++)
		{
			if (this.toolEntrys[i] == null || this.toolEntrys[i].id < 0)
			{
				ItemPackageEntry entry = new ItemPackageEntry(id, canOverlap ? Mathf.Min(count, 150) : 1);
				if (maxDurability > 0)
				{
					entry.durability = (durability < 0) ? maxDurability : durability;
					entry.maxDurability = maxDurability;
				}
				this.toolEntrys[i] = entry;
				count -= entry.count;
				addedCount += entry.count;
			}
		}
		return addedCount;
	}

	/// <summary>
	/// The first slot from 6 onward that holds the id, or -1.
	/// </summary>
	public int AddItemIndex(int id)
	{
		for (int i = ToolPackage.SHORT_BAR_COUNT; i < this.toolEntrys.Length; i++)
		{
			if (this.toolEntrys[i].id == id)
			{
				return i;
			}
		}
		return -1;
	}

	public ItemPackageEntry GetItemPackageEntry(int index)
	{
		if (index >= 0 && index < this.currentCapacity)
		{
			return this.toolEntrys[index];
		}
		return null;
	}

	/// <summary>
	/// Links slot index2 of this bag into quick bar slot index1 of the item package.
	/// </summary>
	public void SwitchItem(int index1, int index2)
	{
		if (index1 >= 0 && index1 < ToolPackage.SHORT_BAR_COUNT && index2 >= 0 && index2 < this.currentCapacity)
		{
			ItemPackageEntry[] shortBar = MonoInstance<World>.instance.itemPackage.itemEntrys;
			for (int i = 0; i < ToolPackage.SHORT_BAR_COUNT; i++)
			{
				if (shortBar[i] == this.toolEntrys[index2])
				{
					shortBar[i] = ItemPackageEntry.emptyPackageEntry;
				}
			}
			if (this.toolEntrys[index2].id > 0)
			{
				shortBar[index1] = this.toolEntrys[index2];
			}
		}
	}
}
