/// <summary>
/// Tall grass: a plant like the flowers. Breaking it gives the seeds (tutorial_digging_grass: "break
/// it and find seeds").
/// </summary>
public class BlockGrass : BlockFlower
{
	public BlockGrass(BlockType type) : base(type)
	{
	}

	public override int GetDropItem(int metaData)
	{
		return (int)BlockType.Wheat;
	}
}
