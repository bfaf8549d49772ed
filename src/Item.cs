/// <summary>
/// Static item registry, indexed by item id (ids below 256 are blocks). Each item registers
/// itself in itemList when it is built; ItemFileReader reuses an item registered under its id.
/// </summary>
public class Item
{
	public const int MAX_ITEM_COUNT = 1024;

	// Declared before the named items below, so it exists when they register themselves.
	public static Item[] itemList = new Item[MAX_ITEM_COUNT];

	public static ItemCommonProperty[] itemPropertyList = new ItemCommonProperty[MAX_ITEM_COUNT];

	// Named items the code refers to. Their ids must match the rows of Item_Basic. The food ids
	// (bread, orange, milk) are among those of the food bags; tools and the rest avoid them. An ore
	// is its block (BlockOre drops it); the ore and the ripe crops take ids of the general bag, as
	// the portal and the tutorial count them there.
	public static Item woodSword = new Item(256, false);
	public static Item woodHoe = new Item(257, false);
	public static Item darkIronPickaxe = new Item(258, false);
	public static Item arrow = new Item(260, true);
	public static Item compass = new Item(262, false);
	public static Item emptyBucket = new Item(263, true);
	public static Item waterBucket = new Item(264, true);
	public static Item emptyBottle = new Item(265, true);
	public static Item woodStick = new Item(266, true);
	public static Item amethystOre = new Item((int)BlockType.AmethystOre, true);
	public static Item darkIronOre = new Item((int)BlockType.DarkIronOre, true);
	public static Item goldOre = new Item((int)BlockType.GoldOre, true);
	public static Item magicCrystal = new Item((int)BlockType.Magic_Crystal, true);
	public static Item ripeWheat = new Item(81, true);
	public static Item ripeSugarbeet = new Item(116, true);
	public static Item bread = new Item(282, true);
	public static Item orange = new Item(290, true);
	public static Item milkBottle = new Item(306, true);

	public int id;
	public bool canOverlap;
	public int price;

	public Item(int id, bool canOverlap)
	{
		this.id = id;
		this.canOverlap = canOverlap;
		itemList[id] = this;
	}

	public void SetPrice(int price)
	{
		this.price = price;
	}

	/// <summary>
	/// Null for an id out of range or without a property.
	/// </summary>
	public static ItemCommonProperty GetItemProperty(int id)
	{
		if (id < 0 || id >= MAX_ITEM_COUNT)
		{
			return null;
		}
		return itemPropertyList[id];
	}

	public static Item GetItem(int id)
	{
		if (id < 0 || id >= MAX_ITEM_COUNT)
		{
			return null;
		}
		return itemList[id];
	}

	/// <summary>
	/// 0 for an id with no item.
	/// </summary>
	public static int GetItemPrice(int id)
	{
		Item item = GetItem(id);
		return item == null ? 0 : item.price;
	}
}
