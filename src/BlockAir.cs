/// <summary>
/// Empty cell (Air) and the invisible wall (AirWall).
/// </summary>
public class BlockAir : Block
{
	public BlockAir(BlockType type) : base(type)
	{
	}
}
