/// <summary>
/// Leaves of the corroded land.
/// </summary>
public class BlockCorrodedLeaves : Block
{
	public BlockCorrodedLeaves(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
