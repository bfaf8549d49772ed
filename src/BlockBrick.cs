/// <summary>
/// Brick blocks.
/// </summary>
public class BlockBrick : Block
{
	public BlockBrick(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
