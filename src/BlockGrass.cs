/// <summary>
/// Tall grass: a plant like the flowers.
/// </summary>
public class BlockGrass : BlockFlower
{
	public BlockGrass(BlockType type) : base(type)
	{
	}
}
