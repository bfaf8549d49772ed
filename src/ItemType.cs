/// <summary>
/// Item kind, read as an int from column 7 of Item_Basic. Tool is the name some code uses for
/// ToolWeapons; both are one value.
/// </summary>
public enum ItemType
{
	Blocks = 0,
	Mis = 1,
	Food = 2,
	ToolWeapons = 3,
	Tool = ToolWeapons,
	Armor = 4
}
