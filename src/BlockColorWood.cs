/// <summary>
/// Painted wood blocks.
/// </summary>
public class BlockColorWood : Block
{
	public BlockColorWood(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
