/// <summary>
/// A recipe: materials in, itemToCount of itemTo out, and where it may be made.
/// </summary>
public class Compound
{
	/// <summary>
	/// The item ID of the product.
	/// </summary>
	public int itemTo;
	public int itemToCount;
	/// <summary>
	/// Parallel arrays: materialCounts[i] is the amount of materialIDs[i] the recipe needs.
	/// </summary>
	public int[] materialIDs;
	public int[] materialCounts;
	/// <summary>
	/// Each flag allows the recipe in that place, and several may be true at once.
	/// </summary>
	public bool inBag;
	public bool inWorkbench;
	public bool inFurnace;
	public int houseOrder;

	/// <summary>
	/// A single-material recipe, wrapped into one-element arrays so every Compound reads the same
	/// way.
	/// </summary>
	public Compound(int productID, int productCount, int materialID, int materialCount, bool inBag, bool inWorkbench, bool inFurnace, int houseOrder)
		: this(productID, productCount, new int[] { materialID }, new int[] { materialCount }, inBag, inWorkbench, inFurnace, houseOrder)
	{
	}

	/// <summary>
	/// The arrays are kept exactly as passed, not copied, so later changes by the caller show up in
	/// the recipe.
	/// </summary>
	public Compound(int productID, int productCount, int[] materialIDs, int[] materialCounts, bool inBag, bool inWorkbench, bool inFurnace, int houseOrder)
	{
		this.itemTo = productID;
		this.itemToCount = productCount;
		this.materialIDs = materialIDs;
		this.materialCounts = materialCounts;
		this.inBag = inBag;
		this.inWorkbench = inWorkbench;
		this.inFurnace = inFurnace;
		this.houseOrder = houseOrder;
	}
}
