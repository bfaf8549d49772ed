/// <summary>
/// Dirt.
/// </summary>
public class BlockDirt : Block
{
	public BlockDirt(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
