using System.Collections.Generic;

/// <summary>
/// A 16x128x16 column of blocks. Cell arrays are indexed x * 2048 + y * 16 + z, column arrays
/// x * 16 + z; x, y, z here are positions inside the chunk. A light byte holds the sky light in
/// its low nibble and the block light in its high nibble.
/// </summary>
public class Chunk
{
	private const int SizeX = 16;
	private const int SizeY = 128;
	private const int SizeZ = 16;

	public int chunkX;
	public int chunkZ;

	/// <summary>
	/// Set when the mesh has to be rebuilt (Map.GenMesh).
	/// </summary>
	public bool markedUpdate;
	/// <summary>
	/// Set when the blocks changed and the chunk has to be saved (Map.SaveDirtChunks).
	/// </summary>
	public bool isBlockDirty;
	/// <summary>
	/// Set when the light changed; BlockRemover turns it into markedUpdate.
	/// </summary>
	public bool isLightDirt;
	public bool needGenMesh;

	public byte[] blockIds = new byte[SizeX * SizeY * SizeZ];
	public byte[] lights = new byte[SizeX * SizeY * SizeZ];
	private byte[] metaDatas = new byte[SizeX * SizeY * SizeZ];
	/// <summary>
	/// Per column, the y of the top block drawn as a normal cube (or of the top water).
	/// </summary>
	public int[] heightMap = new int[SizeX * SizeZ];
	/// <summary>
	/// Per column, one above the top block that is not air.
	/// </summary>
	public int[] precipitationHeightMap = new int[SizeX * SizeZ];
	public int maxPrecipitationHeight;
	/// <summary>
	/// Per column, the index into Biome.biomeList.
	/// </summary>
	private byte[] biomes = new byte[SizeX * SizeZ];

	public ChunkGameObject chunkGameObject;

	private Dictionary<Vector3i, ItemPackage> chestPackages = new Dictionary<Vector3i, ItemPackage>();

	public Chunk(int chunkX, int chunkZ)
	{
		this.chunkX = chunkX;
		this.chunkZ = chunkZ;
	}

	private static int Index(int x, int y, int z)
	{
		return x * 2048 + y * 16 + z;
	}

	public Block GetBlock(int x, int y, int z)
	{
		return Block.blocks[blockIds[Index(x, y, z)]];
	}

	public BlockType GetBlockType(int x, int y, int z)
	{
		return (BlockType)blockIds[Index(x, y, z)];
	}

	public void SetBlockType(int x, int y, int z, BlockType type)
	{
		blockIds[Index(x, y, z)] = (byte)type;
	}

	public int GetBlockMetaData(int x, int y, int z)
	{
		return metaDatas[Index(x, y, z)];
	}

	public void SetBlockMetaData(int x, int y, int z, int metaData)
	{
		metaDatas[Index(x, y, z)] = (byte)metaData;
	}

	public byte GetSkyLight(int x, int y, int z)
	{
		return (byte)(lights[Index(x, y, z)] & 15);
	}

	public byte GetBlockLight(int x, int y, int z)
	{
		return (byte)(lights[Index(x, y, z)] >> 4);
	}

	/// <summary>
	/// The brighter of sky and block light.
	/// </summary>
	public byte GetLightValue(int x, int y, int z)
	{
		byte light = lights[Index(x, y, z)];
		int sky = light & 15;
		int block = light >> 4;
		return (byte)(sky > block ? sky : block);
	}

	public void SetSkyLight(int x, int y, int z, byte light)
	{
		int index = Index(x, y, z);
		lights[index] = (byte)((lights[index] & 240) | (light & 15));
	}

	public void SetBlockLight(int x, int y, int z, byte light)
	{
		int index = Index(x, y, z);
		lights[index] = (byte)((lights[index] & 15) | ((light & 15) << 4));
	}

	public int GetHeight(int x, int z)
	{
		return heightMap[x * 16 + z];
	}

	/// <summary>
	/// Scans the column from the top for the first block drawn as a normal cube or water, the rule
	/// of LightProcessor's height map; 0 when there is none.
	/// </summary>
	public void UpdateHeightMap(int x, int z)
	{
		for (int y = SizeY - 1; y >= 0; y--)
		{
			BlockType type = GetBlockType(x, y, z);
			if (Block.blocks[(int)type].RenderAsNormalBlock() || type == BlockType.Water)
			{
				heightMap[x * 16 + z] = y;
				return;
			}
		}
		heightMap[x * 16 + z] = 0;
	}

	public int GetPrecipitationHeight(int x, int z)
	{
		return precipitationHeightMap[x * 16 + z];
	}

	public int GetPrecipitationHeightInBossStage(int x, int z)
	{
		throw new System.NotImplementedException();
	}

	public int GetBiomeAt(int x, int z)
	{
		return biomes[x * 16 + z];
	}

	/// <summary>
	/// Runs UpdateTick of every block that NeedUpdate.
	/// </summary>
	public void UpdateTick(World world)
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Runs UpdateTick of a few random blocks that NeedRandomUpdate.
	/// </summary>
	public void RandomUpdateTick(World world)
	{
		throw new System.NotImplementedException();
	}

	public void SpawnMonster(World world)
	{
		throw new System.NotImplementedException();
	}

	public void SpawnAnimal()
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Keeps the package of the chest at a world position, so it is saved with the chunk.
	/// </summary>
	public void AddChestPackage(Vector3i pos, ItemPackage package)
	{
		chestPackages[pos] = package;
	}

	public void RemoveChestPackage(Vector3i pos, ItemPackage package)
	{
		chestPackages.Remove(pos);
	}
}
