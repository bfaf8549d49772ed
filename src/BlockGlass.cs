/// <summary>
/// Glass and the see-through hint blocks.
/// </summary>
public class BlockGlass : Block
{
	public BlockGlass(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
