using System.Collections.Generic;

/// <summary>
/// One dungeon from Dungeon_Basic: its biome and boss, the level and items needed to enter, the
/// loot and coin reward, and the boss's strength ratios.
/// </summary>
public class DungeonInfo
{
	/// <summary>
	/// An item id with a count.
	/// </summary>
	public struct ItemUnion
	{
		public int id;
		public int count;

		public ItemUnion(int id, int count)
		{
			this.id = id;
			this.count = count;
		}
	}

	public int biomeID;
	public int monsterID;
	public int levelLimit;
	public int coinRewards;
	public string description;

	public float healthRadio;
	public float damageRadio;
	public float defenseRadio;

	public List<ItemUnion> consumableItems;
	public List<DropoutUnion> dropoutItems;
	public List<int> uniqueDropoutItemIDs;
}
