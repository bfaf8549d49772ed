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
	/// <summary>
	/// Set once the decorations (ore, trees, plants) of the chunk were placed.
	/// </summary>
	public bool isDecorated;
	/// <summary>
	/// Whether the chunk may hold blocks that need (random) update ticks; a scan that finds none
	/// clears it, setting such a block sets it.
	/// </summary>
	private bool hasUpdateBlocks = true;
	private bool hasRandomUpdateBlocks = true;

	public byte[] blockIds = new byte[SizeX * SizeY * SizeZ];
	public byte[] lights = new byte[SizeX * SizeY * SizeZ];
	public byte[] metaDatas = new byte[SizeX * SizeY * SizeZ];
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
	public byte[] biomes = new byte[SizeX * SizeZ];

	public ChunkGameObject chunkGameObject;

	/// <summary>
	/// The packages of the chests in the chunk by world position, saved with the chunk.
	/// </summary>
	public Dictionary<Vector3i, ItemPackage> chestPackages = new Dictionary<Vector3i, ItemPackage>();

	/// <summary>
	/// Per block id, whether the block needs update ticks and random update ticks.
	/// </summary>
	private static bool[] needUpdate;
	private static bool[] needRandomUpdate;
	/// <summary>
	/// Cells found by a tick scan, ticked after the scan so a block set during the tick is not
	/// ticked twice.
	/// </summary>
	private static List<int> tickCells = new List<int>();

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
		InitializeTickTables();
		hasUpdateBlocks |= needUpdate[(byte)type];
		hasRandomUpdateBlocks |= needRandomUpdate[(byte)type];
	}

	/// <summary>
	/// Empties the chunk for other blocks (a new position of the grid).
	/// </summary>
	public void Clear()
	{
		System.Array.Clear(blockIds, 0, blockIds.Length);
		System.Array.Clear(lights, 0, lights.Length);
		System.Array.Clear(metaDatas, 0, metaDatas.Length);
		System.Array.Clear(heightMap, 0, heightMap.Length);
		System.Array.Clear(precipitationHeightMap, 0, precipitationHeightMap.Length);
		System.Array.Clear(biomes, 0, biomes.Length);
		maxPrecipitationHeight = 0;
		isDecorated = false;
		isBlockDirty = false;
		isLightDirt = false;
		hasUpdateBlocks = true;
		hasRandomUpdateBlocks = true;
		chestPackages.Clear();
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

	/// <summary>
	/// In a boss stage the arena has a ceiling: the first open cell going up from the bottom (the
	/// floor of the arena); 0 when the column is solid.
	/// </summary>
	public int GetPrecipitationHeightInBossStage(int x, int z)
	{
		for (int y = 1; y < SizeY; y++)
		{
			if (!Block.IsSolid(GetBlockType(x, y, z)))
			{
				return y;
			}
		}
		return 0;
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
		InitializeTickTables();
		if (hasUpdateBlocks)
		{
			hasUpdateBlocks = Tick(world, needUpdate);
		}
	}

	/// <summary>
	/// Runs UpdateTick of every block that NeedRandomUpdate (Map picks the chunks at random).
	/// </summary>
	public void RandomUpdateTick(World world)
	{
		InitializeTickTables();
		if (hasRandomUpdateBlocks)
		{
			hasRandomUpdateBlocks = Tick(world, needRandomUpdate);
		}
	}

	/// <summary>
	/// Ticks the cells whose block is marked in the table; false when there were none.
	/// </summary>
	private bool Tick(World world, bool[] table)
	{
		tickCells.Clear();
		for (int i = 0; i < blockIds.Length; i++)
		{
			if (table[blockIds[i]])
			{
				tickCells.Add(i);
			}
		}
		int count = tickCells.Count;
		for (int i = 0; i < tickCells.Count; i++)
		{
			int index = tickCells[i];
			byte id = blockIds[index];
			// A block that changed during this tick waits for the next one.
			if (table[id])
			{
				Block.blocks[id].UpdateTick(world, this, index >> 11, (index >> 4) & 127, index & 15);
			}
		}
		return count > 0;
	}

	private static void InitializeTickTables()
	{
		if (needUpdate != null)
		{
			return;
		}
		bool[] update = new bool[Block.MAX_COUNT];
		bool[] randomUpdate = new bool[Block.MAX_COUNT];
		for (int i = 0; i < Block.MAX_COUNT; i++)
		{
			Block block = Block.blocks[i];
			update[i] = block != null && block.NeedUpdate();
			randomUpdate[i] = block != null && block.NeedRandomUpdate();
		}
		needRandomUpdate = randomUpdate;
		needUpdate = update;
	}

	/// <summary>
	/// At night the biome's creatures (dark monsters among them) may appear on the chunk.
	/// </summary>
	public void SpawnMonster(World world)
	{
		if (MonoInstance<DayNightCycleController>.instance.IsAtNight())
		{
			Biome biome = Biome.biomeList[GetBiomeAt(8, 8)];
			MonoInstance<AnimalCreator>.instance.SpawnAnimalsOnChunkLoaded(world.map, world.worldRandom, biome, chunkX << 4, chunkZ << 4);
		}
	}

	public void SpawnAnimal()
	{
		World world = MonoInstance<World>.instance;
		Biome biome = Biome.biomeList[GetBiomeAt(8, 8)];
		MonoInstance<AnimalCreator>.instance.SpawnAnimalsOnChunkLoaded(world.map, world.worldRandom, biome, chunkX << 4, chunkZ << 4);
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
