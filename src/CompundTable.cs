using System.Collections.Generic;

/// <summary>
/// Every recipe read from Item_Compound, in table order.
/// </summary>
public static class CompundTable
{
	public static List<Compound> compoundList = new List<Compound>();

	public static void AddCompound(Compound compound)
	{
		compoundList.Add(compound);
	}
}
