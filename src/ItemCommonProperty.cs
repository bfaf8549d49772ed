using System.Collections.Generic;

/// <summary>
/// Properties shared by every item kind; ItemFoodProperty and ItemToolProperty add their own.
/// </summary>
public class ItemCommonProperty
{
	/// <summary>
	/// Name and text of an item, with the stat bars the subclasses fill in.
	/// </summary>
	public class ItemDescription
	{
		public string name;
		public string info;
		public List<ItemSpecific> specific;

		public ItemDescription(string name, string info, List<ItemSpecific> specific)
		{
			this.name = name;
			this.info = info;
			this.specific = specific;
		}
	}

	public ItemType itemType;
	public bool isFuel;
	public int fuelEnergy;
	public ItemDescription description;

	// Feeding a tamed animal: each feed tick adds digestSpeed percent, and every full 100 adds
	// summoningFavorInc to its favourability.
	public int summoningFavorInc;
	public int digestSpeed;

	public ItemCommonProperty(ItemType itemType, bool isFuel, int fuelEnergy)
	{
		this.itemType = itemType;
		this.isFuel = isFuel;
		this.fuelEnergy = fuelEnergy;
	}

	public virtual ItemCommonProperty SetDescription(ItemDescription description)
	{
		this.description = description;
		return this;
	}

	/// <summary>
	/// Columns 5 and 6 of Item_Basic.
	/// </summary>
	public void SetFeedProperty(int feedLevel, int feedReplenishLiquid)
	{
		this.summoningFavorInc = feedLevel;
		this.digestSpeed = feedReplenishLiquid;
	}
}
