/// <summary>
/// Fence gate.
/// </summary>
public class BlockFenceGate : Block
{
	public BlockFenceGate(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
