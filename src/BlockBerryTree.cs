/// <summary>
/// Berry bush.
/// </summary>
public class BlockBerryTree : Block
{
	public BlockBerryTree(BlockType type) : base(type)
	{
	}
}
