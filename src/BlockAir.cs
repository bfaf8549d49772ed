/// <summary>
/// Empty cell (Air) and the invisible wall (AirWall).
/// </summary>
public class BlockAir : Block
{
	public BlockAir(BlockType type) : base(type)
	{
	}

	/// <summary>
	/// Nothing to drop when water or a tree takes the cell.
	/// </summary>
	public override int GetDropItem(int metaData)
	{
		return -1;
	}
}
