/// <summary>
/// Small plants (flowers, mushroom); the base of LightFlower and Reed. They grow on top of dirt or
/// grassland, are drawn as two crossed planes and pop off when the block under them goes.
/// </summary>
public class BlockFlower : Block
{
	public BlockFlower(BlockType type) : base(type)
	{
	}

	public BlockFlower(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
	{
		return direction == BlockFromDirection.Down
			&& (attachBlock.type == BlockType.GrassLand || attachBlock.type == BlockType.Dirt);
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
}
