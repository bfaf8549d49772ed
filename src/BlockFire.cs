/// <summary>
/// Fire: burns on top of a block that can carry it, gives light (LightProcessor) and goes out
/// when that block is removed. Drops nothing.
/// </summary>
public class BlockFire : Block
{
	public BlockFire(BlockType type) : base(type)
	{
	}

	public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
	{
		return direction == BlockFromDirection.Down && attachBlock.CanAttachFire();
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
		meshGenerator.AddCrossFace(chunk, type, blockX, blockY, blockZ, x, y, z, blockLight, 0);
	}

	public override int GetDropItem(int metaData)
	{
		return -1;
	}
}
