/// <summary>
/// Fence.
/// </summary>
public class BlockFence : Block
{
	public BlockFence(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
