/// <summary>
/// Berry bush: a plant like the flowers.
/// </summary>
public class BlockBerryTree : BlockFlower
{
	public BlockBerryTree(BlockType type) : base(type)
	{
	}
}
