/// <summary>
/// Lower half of a door. Placing it puts the upper half above; it goes with the block under it
/// or with its upper half.
/// </summary>
public class BlockDoorBottom : Block
{
	public BlockDoorBottom(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
	{
		if (direction == BlockFromDirection.Down || direction == BlockFromDirection.Up)
		{
			return DiggingConvertType.Air;
		}
		return DiggingConvertType.None;
	}

	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
	{
		meshGenerator.AddVarHeightCube(chunk, blockX, blockY, blockZ, x, y, z, type, 1f, blockLight);
	}

	public override void OnBlockAdd(World world, int worldX, int worldY, int worldZ)
	{
		Map map = world.map;
		if (map.IsBlockExist(worldX, worldY + 1, worldZ) && map.GetBlock(worldX, worldY + 1, worldZ).IsReplaceable())
		{
			map.SetBlockType(worldX, worldY + 1, worldZ, type == BlockType.IronDoor ? BlockType.IronDoorTop : BlockType.WoodDoorTop);
			map.SetBlockMetaData(worldX, worldY + 1, worldZ, map.GetBlockMetaData(worldX, worldY, worldZ));
		}
	}
}
