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
		throw new System.NotImplementedException();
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
		throw new System.NotImplementedException();
	}
}
