/// <summary>
/// Tall grass: a plant like the flowers. Breaking it may give the seeds (tutorial_digging_grass:
/// "break it and find seeds"); a tutorial digging step makes every drop sure.
/// </summary>
public class BlockGrass : BlockFlower
{
	private const float SEED_DROP_RATIO = 0.125f;

	public BlockGrass(BlockType type) : base(type)
	{
	}

	public override int GetDropItem(int metaData)
	{
		World world = MonoInstance<World>.instance;
		if ((world.isTutorial && MonoInstance<TutorialManager>.instance.fullDropProbability) || MathHelper.IsProbabilityTrue(SEED_DROP_RATIO))
		{
			return (int)BlockType.Wheat;
		}
		return -1;
	}
}
