/// <summary>
/// Places one kind of decoration (trees, ore, cactus, plants) into a freshly generated chunk.
/// </summary>
public abstract class DecorationGenerator
{
	public abstract void Decorate(Chunk chunk, System.Random rand);
}
