/// <summary>
/// Turns materials from a package into a product by a recipe.
/// </summary>
public class ItemConverter
{
	protected ItemPackage itemPackage;

	public ItemConverter(ItemPackage itemPackage)
	{
		this.itemPackage = itemPackage;
	}

	/// <summary>
	/// True when the package holds every material of the recipe.
	/// </summary>
	public bool IsCompoundOk(Compound c)
	{
		for (int i = 0; i < c.materialIDs.Length; i++)
		{
			if (!itemPackage.IsItemEnough(c.materialIDs[i], c.materialCounts[i]))
			{
				return false;
			}
		}
		return true;
	}

	public void UseMaterials(Compound c)
	{
		for (int i = 0; i < c.materialIDs.Length; i++)
		{
			itemPackage.RemoveItem(c.materialIDs[i], c.materialCounts[i]);
		}
	}

	/// <summary>
	/// Puts one product into the package, and on a free quick-bar slot as a pick-up does; false,
	/// adding nothing, when it does not fit.
	/// </summary>
	public bool ClaimResult(Compound c)
	{
		if (itemPackage.CheckPackageCapacityForAddItem(c.itemTo, c.itemToCount) > 0)
		{
			return false;
		}
		itemPackage.AddItem(c.itemTo, c.itemToCount);
		itemPackage.SwitchItem(NewUIPlaying._instance.IsEmptyPack(c.itemTo), itemPackage.AddItemIndex(c.itemTo));
		return true;
	}
}
