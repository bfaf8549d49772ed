/// <summary>
/// Builds the mesh data of a chunk. Normal cubes are built here; other blocks add their shapes
/// through Block.GenBlockMesh, which calls the Add methods below. bx, by, bz are world block
/// coordinates, x, y, z the position inside the chunk.
/// </summary>
public class MeshGenerator
{
	public void GenMesh(Chunk chunk)
	{
		throw new System.NotImplementedException();
	}

	public void AddTorch(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddWheat(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddVine(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddLavaStill(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddLavaFlow(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddWaterStill(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddWaterFlow(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddLadder(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddTable(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddPhoto(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddCrossFace(Chunk chunk, BlockType type, int bx, int by, int bz, int x, int y, int z, byte blockLight, int metaData)
	{
		throw new System.NotImplementedException();
	}

	public void AddVarHeightCube(Chunk chunk, int bx, int by, int bz, int x, int y, int z, BlockType type, float height, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddPlane(Chunk chunk, int bx, int by, int bz, int x, int y, int z, BlockType type, float yOffset, bool doubleSided, byte blockLight)
	{
		throw new System.NotImplementedException();
	}

	public void AddLiquid(Chunk chunk, BlockType type, int x, int y, int z, byte blockLight)
	{
		throw new System.NotImplementedException();
	}
}
