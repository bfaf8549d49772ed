/// <summary>
/// Tool and armour material, read as an int from column 9 of Item_Basic. 0 is no material; the
/// data values 1..9 are the rows of Item_Material (row r is value r - 1), and tools use at most 5.
/// </summary>
public enum ItemMaterial
{
	Null = 0,
	None = Null
}
