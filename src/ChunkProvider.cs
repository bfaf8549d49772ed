using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using LibNbt;
using LibNbt.Tags;
using UnityEngine;

/// <summary>
/// Loads, generates and saves the chunks of the map. A world is the folder
/// SaveHelper.GetWorldPath(id): "world.txt" holds the line "seed,&lt;number&gt;", and each chunk that
/// was ever loaded is a file "chunk_&lt;x&gt;_&lt;z&gt;.dat" (deflate: version byte, decorated flag,
/// block ids, metadata, biome of each column, then from version 2 an NBT compound of what else the
/// chunk holds: its creatures and items on the ground, its chests and its converters). Light is
/// not saved; it is recalculated on load. The same seed always gives the same terrain. A tutorial
/// instead reads the tutorial map, the same chunk files shipped as streaming assets, and saves
/// nothing.
/// </summary>
public class ChunkProvider : MonoInstance<ChunkProvider>
{
	public const int SEA_LEVEL = 48;
	private const byte SAVE_VERSION = 2;

	public int seed;
	public string worldPath;

	private NoiseGenerator heightNoise;
	private NoiseGenerator detailNoise;
	private NoiseGenerator climateNoise;
	private NoiseGenerator corrosionNoise;
	private IBatchProcessor<Chunk> batchProcessor = new BatchProcessor<Chunk>();
	/// <summary>
	/// The NBT parts of the chunks loaded on other threads (by chunk position), given to the
	/// controllers in Update on the main thread.
	/// </summary>
	private Queue<KeyValuePair<Vector3i, NbtCompound>> loadedParts = new Queue<KeyValuePair<Vector3i, NbtCompound>>();
	private ErosionNoise erosionNoise = new ErosionNoise();
	// The boss stage's floor height and how high its walls rise above it.
	private const int BOSS_STAGE_FLOOR = SEA_LEVEL;
	private const int BOSS_STAGE_WALL = 24;

	/// <summary>
	/// Opens the world's folder: reads its seed, or gives a new world a seed from the clock.
	/// </summary>
	public void Open(int worldId)
	{
		worldPath = SaveHelper.GetWorldPath(worldId);
		Directory.CreateDirectory(worldPath);
		string infoPath = Path.Combine(worldPath, "world.txt");
		if (File.Exists(infoPath))
		{
			seed = int.Parse(File.ReadAllText(infoPath).Trim().Split(',')[1]);
		}
		else
		{
			seed = (int)(System.DateTime.Now.Ticks ^ (System.DateTime.Now.Ticks >> 32)) ^ (worldId * 7919);
			File.WriteAllText(infoPath, "seed," + seed + "\n");
		}
		heightNoise = new NoiseGenerator(seed, 4, new Vector2(96, 96), 4);
		detailNoise = new NoiseGenerator(seed + 1, 2, new Vector2(20, 20), 2);
		climateNoise = new NoiseGenerator(seed + 2, 2, new Vector2(160, 160), 4);
		corrosionNoise = new NoiseGenerator(seed + 3, 2, new Vector2(120, 120), 4);
	}

	/// <summary>
	/// Fills the chunks from their files or the generator (several at once), then decorates, in
	/// grid order, every chunk whose neighbours at +x, +z and +x+z are loaded, since the
	/// decorations reach into those; then spawns the creatures of the newly decorated chunks.
	/// </summary>
	public void LoadChunks(List<Chunk> chunks)
	{
		batchProcessor.Process(chunks, LoadChunk, true);
		Map map = MonoInstance<World>.instance.map;
		List<Chunk> decorated = new List<Chunk>();
		for (int i = 0; i < map.chunkRectWidthX - 1; i++)
		{
			for (int j = 0; j < map.chunkRectWidthZ - 1; j++)
			{
				Chunk chunk = map.GetRectLocalChunk(i, j);
				if (!chunk.isDecorated)
				{
					Decorate(chunk);
					decorated.Add(chunk);
					map.GetRectLocalChunk(i + 1, j).isBlockDirty = true;
					map.GetRectLocalChunk(i, j + 1).isBlockDirty = true;
					map.GetRectLocalChunk(i + 1, j + 1).isBlockDirty = true;
				}
			}
		}
		// New ground gets its first creatures, nearest the centre of the grid first, so that the
		// caps fill around the player.
		int centerX = map.GetChunkRectCenterX();
		int centerZ = map.GetChunkRectCenterZ();
		decorated.Sort((a, b) => Mathf.Max(Mathf.Abs(a.chunkX - centerX), Mathf.Abs(a.chunkZ - centerZ)).CompareTo(Mathf.Max(Mathf.Abs(b.chunkX - centerX), Mathf.Abs(b.chunkZ - centerZ))));
		foreach (Chunk chunk in decorated)
		{
			MonoInstance<AnimalCreator>.instance.SpawnAnimalsOnChunkLoaded(map, ChunkRandom(chunk.chunkX, chunk.chunkZ, 2), Biome.biomeList[chunk.GetBiomeAt(8, 8)], chunk.chunkX << 4, chunk.chunkZ << 4);
		}
	}

	private void LoadChunk(Chunk chunk)
	{
		Stream saved = OpenChunk(chunk.chunkX, chunk.chunkZ);
		if (saved != null)
		{
			using (BinaryReader reader = new BinaryReader(new DeflateStream(saved, CompressionMode.Decompress)))
			{
				byte version = reader.ReadByte();
				chunk.isDecorated = reader.ReadBoolean();
				Read(reader, chunk.blockIds);
				Read(reader, chunk.metaDatas);
				Read(reader, chunk.biomes);
				// Files of version 1 end with the blocks.
				if (version >= 2)
				{
					NbtBinary.ReadTagType(reader.BaseStream);
					NbtCompound parts = new NbtCompound();
					parts.ReadTag(reader.BaseStream, true);
					lock (loadedParts)
					{
						loadedParts.Enqueue(new KeyValuePair<Vector3i, NbtCompound>(new Vector3i(chunk.chunkX, 0, chunk.chunkZ), parts));
					}
				}
			}
			chunk.isBlockDirty = false;
			// The decorations of neighbours read these before the chunk is lit.
			for (int x = 0; x < 16; x++)
			{
				for (int z = 0; z < 16; z++)
				{
					chunk.UpdateHeightMap(x, z);
					int y = 127;
					while (y > 0 && (chunk.GetBlockType(x, y, z) == BlockType.Air || chunk.GetBlockType(x, y, z) == BlockType.AirWall))
					{
						y--;
					}
					chunk.precipitationHeightMap[x * 16 + z] = y + 1;
				}
			}
		}
		else if (MonoInstance<World>.instance.isTutorial)
		{
			// Outside the tutorial map there is nothing.
			chunk.isDecorated = true;
		}
		else
		{
			GenerateTerrain(chunk);
			chunk.isBlockDirty = true;
		}
	}

	/// <summary>
	/// The saved bytes of a chunk, or null: a tutorial reads the tutorial map's region files
	/// (LoadWWWFile), any other world its own folder.
	/// </summary>
	private Stream OpenChunk(int chunkX, int chunkZ)
	{
		if (MonoInstance<World>.instance.isTutorial)
		{
			byte[] data;
			return LoadWWWFile.Instance.tutorial_region_data.TryGetValue(GetChunkName(chunkX, chunkZ), out data) ? new MemoryStream(data) : null;
		}
		string path = GetChunkPath(chunkX, chunkZ);
		return File.Exists(path) ? File.OpenRead(path) : null;
	}

	private static void Read(BinaryReader reader, byte[] array)
	{
		int count = 0;
		while (count < array.Length)
		{
			int read = reader.Read(array, count, array.Length - count);
			if (read <= 0)
			{
				throw new EndOfStreamException();
			}
			count += read;
		}
	}

	public void SaveChunk(Chunk chunk, bool waitForCompletion)
	{
		// A tutorial writes nothing back into its map or into the worlds.
		if (MonoInstance<World>.instance.isTutorial)
		{
			chunk.isBlockDirty = false;
			return;
		}
		// The boss stage is never written over the world's chunks.
		if (MonoInstance<World>.instance.isInBossStage)
		{
			return;
		}
		using (BinaryWriter writer = new BinaryWriter(new DeflateStream(File.Create(GetChunkPath(chunk.chunkX, chunk.chunkZ)), CompressionLevel.Fastest)))
		{
			writer.Write(SAVE_VERSION);
			writer.Write(chunk.isDecorated);
			writer.Write(chunk.blockIds);
			writer.Write(chunk.metaDatas);
			writer.Write(chunk.biomes);
			writer.Flush();
			GetParts(chunk).WriteTag(writer.BaseStream);
		}
		chunk.isBlockDirty = false;
	}

	/// <summary>
	/// What the chunk holds besides blocks: the creatures and items on the ground saved with it
	/// (as their GetNbtData gives them; tamed and dead creatures give none), its chests' slots
	/// and its converters.
	/// </summary>
	private NbtCompound GetParts(Chunk chunk)
	{
		World world = MonoInstance<World>.instance;
		List<Entity> entities = new List<Entity>();
		foreach (List<EntityLiving> list in MonoInstance<AnimalCreator>.instance.usingEntityTable)
		{
			entities.AddRange(list.ToArray());
		}
		NbtList creatures = new NbtList("creatures");
		NbtList items = new NbtList("items");
		FallObjectController fallObjects = MonoInstance<FallObjectController>.instance;
		entities.AddRange(fallObjects.usingFallObjectBlocks.ToArray());
		entities.AddRange(fallObjects.usingFallObjectPlanes.ToArray());
		foreach (Entity entity in entities)
		{
			NbtCompound data = entity.hasSavedChunk && entity.savedChunkX == chunk.chunkX && entity.savedChunkZ == chunk.chunkZ ? entity.GetNbtData() : null;
			if (data != null)
			{
				(entity is EntityFallObject ? items : creatures).Tags.Add(data);
			}
		}
		NbtList chests = new NbtList("chests");
		foreach (KeyValuePair<Vector3i, ItemPackage> chest in chunk.chestPackages)
		{
			NbtList slots = new NbtList("slots");
			ItemPackageEntry[] entries = chest.Value.itemEntrys;
			for (int i = 0; i < entries.Length; i++)
			{
				if (entries[i] != null && entries[i].id >= 0 && entries[i].count > 0)
				{
					slots.Tags.Add(new NbtCompound { Tags = { new NbtInt("slot", i), new NbtInt("id", entries[i].id), new NbtInt("count", entries[i].count), new NbtInt("durability", entries[i].durability), new NbtInt("maxDurability", entries[i].maxDurability) } });
				}
			}
			chests.Tags.Add(new NbtCompound { Tags = { new NbtInt("x", chest.Key.x), new NbtInt("y", chest.Key.y), new NbtInt("z", chest.Key.z), slots } });
		}
		NbtList converters = new NbtList("converters");
		foreach (KeyValuePair<Vector3i, ItemTimedConverter> converter in world.converters)
		{
			if (converter.Key.x >> 4 == chunk.chunkX && converter.Key.z >> 4 == chunk.chunkZ)
			{
				converters.Tags.Add(converter.Value.GetNbtData());
			}
		}
		NbtCompound parts = new NbtCompound { Tags = { creatures, items, chests, converters } };
		parts.Name = "chunk";
		return parts;
	}

	void Update()
	{
		lock (loadedParts)
		{
			while (loadedParts.Count > 0)
			{
				KeyValuePair<Vector3i, NbtCompound> parts = loadedParts.Dequeue();
				LoadParts(parts.Key.x, parts.Key.z, parts.Value);
			}
		}
	}

	/// <summary>
	/// Gives a loaded chunk's parts back: creatures and items through their Create, which queues a
	/// create request, chests through ChestPackageController.Register, converters to
	/// World.converters. What is still in memory (a chunk that left the grid and came back) stays
	/// as it is.
	/// </summary>
	private void LoadParts(int chunkX, int chunkZ, NbtCompound parts)
	{
		World world = MonoInstance<World>.instance;
		if (!world.map.IsChunkExist(chunkX, chunkZ))
		{
			return;
		}
		if (!HasEntitiesSavedWith(chunkX, chunkZ))
		{
			foreach (NbtCompound creature in parts.Get<NbtList>("creatures").Tags)
			{
				Entity template = MonoInstance<EntityFactory>.instance.GetEntityByID(creature.Get<NbtInt>("id").Value);
				if (template != null)
				{
					template.Create(creature);
				}
			}
			EntityFallObject itemTemplate = MonoInstance<FallObjectController>.instance.prefabFallObjectBlock.GetComponent<EntityFallObject>();
			foreach (NbtCompound item in parts.Get<NbtList>("items").Tags)
			{
				itemTemplate.Create(item);
			}
		}
		Chunk chunk = world.map.GetChunk(chunkX, chunkZ);
		foreach (NbtCompound chest in parts.Get<NbtList>("chests").Tags)
		{
			Vector3i pos = new Vector3i(chest.Get<NbtInt>("x").Value, chest.Get<NbtInt>("y").Value, chest.Get<NbtInt>("z").Value);
			ItemPackage package = world.chestPackageController.GetPackage(pos);
			if (package != null)
			{
				chunk.AddChestPackage(pos, package);
				continue;
			}
			package = world.chestPackageController.Register(pos);
			foreach (NbtCompound slot in chest.Get<NbtList>("slots").Tags)
			{
				ItemPackageEntry entry = new ItemPackageEntry(slot.Get<NbtInt>("id").Value, slot.Get<NbtInt>("count").Value, slot.Get<NbtInt>("durability").Value);
				entry.maxDurability = slot.Get<NbtInt>("maxDurability").Value;
				package.SetItemEntry(slot.Get<NbtInt>("slot").Value, entry, false);
			}
		}
		foreach (NbtCompound data in parts.Get<NbtList>("converters").Tags)
		{
			ItemTimedConverter converter = new ItemTimedConverter(world.itemPackage);
			converter.SetNbtData(data);
			if (!world.converters.ContainsKey(converter.GetPosition()))
			{
				world.converters[converter.GetPosition()] = converter;
			}
		}
	}

	/// <summary>
	/// Whether creatures or items saved with the chunk are still out in the world.
	/// </summary>
	private bool HasEntitiesSavedWith(int chunkX, int chunkZ)
	{
		foreach (Entity entity in Entity.activeEntities)
		{
			if ((entity is EntityLiving || entity is EntityFallObject) && entity.hasSavedChunk && entity.savedChunkX == chunkX && entity.savedChunkZ == chunkZ)
			{
				return true;
			}
		}
		return false;
	}

	private string GetChunkPath(int chunkX, int chunkZ)
	{
		return Path.Combine(worldPath, GetChunkName(chunkX, chunkZ));
	}

	public static string GetChunkName(int chunkX, int chunkZ)
	{
		return "chunk_" + chunkX + "_" + chunkZ + ".dat";
	}

	/// <summary>
	/// A random sequence of its own for each chunk of the world.
	/// </summary>
	private System.Random ChunkRandom(int chunkX, int chunkZ, int salt)
	{
		unchecked
		{
			return new System.Random(seed ^ (chunkX * 73856093) ^ (chunkZ * 19349663) ^ (salt * 83492791));
		}
	}

	/// <summary>
	/// Columns from the noise: bedrock at the bottom, stone, three blocks of the biome's filler
	/// under its surface block, sand and water where the ground lies below the sea.
	/// </summary>
	private void GenerateTerrain(Chunk chunk)
	{
		float[] height = new float[256];
		float[] detail = new float[256];
		float[] climate = new float[256];
		float[] corrosion = new float[256];
		heightNoise.Noise(chunk.chunkX, chunk.chunkZ, height);
		detailNoise.Noise(chunk.chunkX, chunk.chunkZ, detail);
		climateNoise.Noise(chunk.chunkX, chunk.chunkZ, climate);
		corrosionNoise.Noise(chunk.chunkX, chunk.chunkZ, corrosion);
		System.Random rand = ChunkRandom(chunk.chunkX, chunk.chunkZ, 0);
		for (int x = 0; x < 16; x++)
		{
			for (int z = 0; z < 16; z++)
			{
				int noiseIndex = x + z * 16;
				int h = Mathf.Clamp(SEA_LEVEL + 4 + (int)(height[noiseIndex] * 40f + detail[noiseIndex] * 3f), 8, 110);
				Biome biome;
				if (climate[noiseIndex] > 0.2f)
				{
					biome = Biome.desert;
				}
				else if (corrosion[noiseIndex] > 0.25f)
				{
					biome = Biome.corroded;
				}
				else if (climate[noiseIndex] < -0.12f)
				{
					biome = Biome.forest;
				}
				else
				{
					biome = Biome.plain;
				}
				bool underSea = h <= SEA_LEVEL;
				BlockType surface = underSea ? BlockType.Sand : biome.surfaceBlock;
				BlockType filler = underSea ? BlockType.Sand : biome.fillerBlock;
				int column = x * 2048 + z;
				chunk.blockIds[column] = (byte)BlockType.BedRock;
				for (int y = 1; y <= h; y++)
				{
					BlockType type = y == h ? surface : (y > h - 4 ? filler : BlockType.Stone);
					if (y < 3 && rand.Next(y + 1) == 0)
					{
						type = BlockType.BedRock;
					}
					chunk.blockIds[column + y * 16] = (byte)type;
				}
				for (int y = h + 1; y <= SEA_LEVEL; y++)
				{
					chunk.blockIds[column + y * 16] = (byte)BlockType.Water;
				}
				int top = underSea ? SEA_LEVEL : h;
				chunk.biomes[x * 16 + z] = (byte)biome.biomeID;
				chunk.heightMap[x * 16 + z] = top;
				chunk.precipitationHeightMap[x * 16 + z] = top + 1;
				if (chunk.maxPrecipitationHeight < top)
				{
					chunk.maxPrecipitationHeight = top;
				}
			}
		}
	}

	/// <summary>
	/// A chunk of the boss stage: chunks -2..1 on both axes are the arena's flat floor, the ring of
	/// chunks around them is shaped into its wall by the erosion noise (below 0 is wall) and all
	/// beyond is wall, in the dungeon's biome. Nothing is decorated.
	/// </summary>
	public void GenerateBossStage(Chunk chunk, Biome biome)
	{
		float[] noise = new float[256];
		bool arena = chunk.chunkX >= -2 && chunk.chunkX <= 1 && chunk.chunkZ >= -2 && chunk.chunkZ <= 1;
		if (!arena && chunk.chunkX >= -3 && chunk.chunkX <= 2 && chunk.chunkZ >= -3 && chunk.chunkZ <= 2)
		{
			erosionNoise.Erosion(chunk.chunkX, chunk.chunkZ, noise);
		}
		else
		{
			for (int i = 0; i < noise.Length; i++)
			{
				noise[i] = arena ? 1f : -1f;
			}
		}
		for (int x = 0; x < 16; x++)
		{
			for (int z = 0; z < 16; z++)
			{
				int top = noise[x + z * 16] < 0 ? BOSS_STAGE_FLOOR + BOSS_STAGE_WALL : BOSS_STAGE_FLOOR;
				int column = x * 2048 + z;
				chunk.blockIds[column] = (byte)BlockType.BedRock;
				for (int y = 1; y <= top; y++)
				{
					chunk.blockIds[column + y * 16] = (byte)(y == top ? biome.surfaceBlock : (y > top - 4 ? biome.fillerBlock : BlockType.Stone));
				}
				chunk.biomes[x * 16 + z] = (byte)biome.biomeID;
				chunk.heightMap[x * 16 + z] = top;
				chunk.precipitationHeightMap[x * 16 + z] = top + 1;
				chunk.maxPrecipitationHeight = Mathf.Max(chunk.maxPrecipitationHeight, top);
			}
		}
		chunk.isDecorated = true;
	}

	/// <summary>
	/// Runs the decorations of the biome at the chunk's centre with the chunk's own random.
	/// </summary>
	private void Decorate(Chunk chunk)
	{
		System.Random rand = ChunkRandom(chunk.chunkX, chunk.chunkZ, 1);
		Biome biome = Biome.biomeList[chunk.GetBiomeAt(8, 8)];
		for (int i = 0; i < biome.decorations.Count; i++)
		{
			biome.decorations[i].Decorate(chunk, rand);
		}
		chunk.isDecorated = true;
	}
}
