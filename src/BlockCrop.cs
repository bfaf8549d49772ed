/// <summary>
/// A crop that grows through the stages 0 to maxMetaData (the metadata); the base of Wheat and
/// Sugarbeet. The growth chances are the given probabilities, the wet one on watered soil.
/// </summary>
public class BlockCrop : Block
{
	protected int maxMetaData;
	protected int growthProbability;
	protected int growthWetProbability;

	public BlockCrop(BlockType type, int maxMetaData, int growthProbability, int growthWetProbability) : base(type)
	{
		this.maxMetaData = maxMetaData;
		this.growthProbability = growthProbability;
		this.growthWetProbability = growthWetProbability;
	}

	public BlockCrop(BlockType type, DiggingType material, int maxMetaData, int growthProbability, int growthWetProbability) : base(type, material)
	{
		this.maxMetaData = maxMetaData;
		this.growthProbability = growthProbability;
		this.growthWetProbability = growthWetProbability;
	}
}
