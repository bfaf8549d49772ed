/// <summary>
/// Fence: not a normal cube for light and neighbours, drawn as a full box.
/// </summary>
public class BlockFence : Block
{
	public BlockFence(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
	{
		meshGenerator.AddVarHeightCube(chunk, blockX, blockY, blockZ, x, y, z, type, 1f, blockLight);
	}
}
