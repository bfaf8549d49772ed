/// <summary>
/// Upper half of a door: goes with the lower half and drops nothing itself, so a door gives one
/// item.
/// </summary>
public class BlockDoorTop : Block
{
	public BlockDoorTop(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
	{
		if (direction == BlockFromDirection.Down)
		{
			return DiggingConvertType.Air;
		}
		return DiggingConvertType.None;
	}

	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
	{
		meshGenerator.AddVarHeightCube(chunk, blockX, blockY, blockZ, x, y, z, type, 1f, blockLight);
	}

	public override int GetDropItem(int metaData)
	{
		return -1;
	}
}
