/// <summary>
/// Tool kind, read as an int from column 8 of Item_Basic; also the index into HandHolder.ojTools.
/// BlockRemover compares it with a block's digging type, so the digging tools share their
/// numbers with Block.DiggingType: the axe goes with blocks that need no tool (wood), the
/// pickaxe, the shovel (Reversed) and the shears with theirs. Saw is the axe's other name.
/// Armour kinds are Cloth (6) and the four numbers after it, one per armour slot (6 + slot).
/// </summary>
public enum ToolType
{
	Axe = (int)Block.DiggingType.None,
	Saw = Axe,
	Pickaxe = (int)Block.DiggingType.Digging_Pickaxe,
	Reversed = (int)Block.DiggingType.Digging_Shovel,
	Shears = (int)Block.DiggingType.Digging_Shears,
	Sword = 4,
	Bow = 5,
	Cloth = 6,
	Wand = 11,
	Weapon = 12
}
