/// <summary>
/// Face slot of a block texture, the index into BlockMaterial's uv list (Furnance and Oven have a
/// sixth slot, 5).
/// </summary>
public enum BlockFace : byte
{
	Up = 0,
	Side = 1,
	Bottom = 2,
	Front = 3,
	Back = 4
}
