/// <summary>
/// Fire.
/// </summary>
public class BlockFire : Block
{
	public BlockFire(BlockType type) : base(type)
	{
	}
}
