/// <summary>
/// A crop that grows through the stages 0 to maxMetaData (the metadata); the base of Wheat and
/// Sugarbeet. On each random tick it grows one stage with a chance of 1 in growthProbability, or
/// 1 in growthWetProbability when water lies beside the soil under it.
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

	/// <summary>
	/// Sown on top of farmland, dirt or grassland.
	/// </summary>
	public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
	{
		return direction == BlockFromDirection.Down && (attachBlock.type == BlockType.FarmLand
			|| attachBlock.type == BlockType.Dirt || attachBlock.type == BlockType.GrassLand);
	}

	public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
	{
		if (direction == BlockFromDirection.Down)
		{
			return DiggingConvertType.Air;
		}
		return DiggingConvertType.None;
	}

	public override bool NeedRandomUpdate()
	{
		return true;
	}

	public override void UpdateTick(World world, Chunk chunk, int x, int y, int z)
	{
		int metaData = chunk.GetBlockMetaData(x, y, z);
		if (metaData >= maxMetaData)
		{
			return;
		}
		int worldX = (chunk.chunkX << 4) + x;
		int worldZ = (chunk.chunkZ << 4) + z;
		int probability = IsSoilWet(world.map, worldX, y - 1, worldZ) ? growthWetProbability : growthProbability;
		if (world.worldRandom.Next(probability) == 0)
		{
			chunk.SetBlockMetaData(x, y, z, metaData + 1);
			chunk.markedUpdate = true;
			chunk.isBlockDirty = true;
		}
	}

	/// <summary>
	/// True when water lies on one of the four sides of the soil cell.
	/// </summary>
	private static bool IsSoilWet(Map map, int soilX, int soilY, int soilZ)
	{
		for (int i = 0; i < directions.Length; i++)
		{
			int nx = soilX + directions[i].x;
			int nz = soilZ + directions[i].z;
			if (map.IsBlockExist(nx, soilY, nz) && map.GetBlock(nx, soilY, nz).IsWater())
			{
				return true;
			}
		}
		return false;
	}
}
