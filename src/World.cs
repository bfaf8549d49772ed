using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// The game scene's world: owns the map of loaded chunks and the helpers that change it, keeps the
/// floating origin (centerAxis: scene position = block position - centerAxis) and the stage flags.
/// </summary>
public class World : MonoInstance<World>
{
	/// <summary>
	/// Whether LightProcessor lights chunk lists on several threads.
	/// </summary>
	public static bool isUseMultiThread = true;

	/// <summary>
	/// Shader brightness ("_Light") for each light level 0..15.
	/// </summary>
	public static float[] lightValue = CreateLightValues();

	/// <summary>
	/// Seconds between two update ticks (liquids); random ticks run every frame.
	/// </summary>
	public const float TICK_INTERVAL = 0.25f;
	private const float SAVE_INTERVAL = 30f;
	private const int TUTORIAL_CENTER_CHUNK = 4;
	/// <summary>
	/// How far from the player's spawn in the boss stage the boss appears.
	/// </summary>
	private const int BOSS_DISTANCE = 16;

	/// <summary>
	/// The object each chunk's mesh is shown on (with a ChunkGameObject).
	/// </summary>
	public GameObject chunkPrefab;

	public Map map;
	public EntityPlayer player;
	public HandHolder handHolder;
	public ItemPackage itemPackage;
	public FoodPackage foodPackage;
	public FlowerPackage flowerPackage;
	public FurnaturePackage furnaturePackage;
	public ToolPackage toolPackage;
	public TamedEntityManager tamedEntityManager;
	public PortalController portalController;
	public ChestPackageController chestPackageController;
	public BlockRemover blockRemover;
	public BlockAdder blockAdder;
	public LightProcessor lightProcessor;
	public MeshGenerator meshGenerator;
	public ItemMeshGenerator itemMeshGenerator;
	public Shop shop;
	/// <summary>
	/// The converter of each furnace and oven, by map position, made when it is first opened.
	/// </summary>
	public Dictionary<Vector3i, ItemTimedConverter> converters = new Dictionary<Vector3i, ItemTimedConverter>();
	public System.Random worldRandom;

	public Vector3i centerAxis;
	/// <summary>
	/// The centerAxis that saved entity positions are relative to.
	/// </summary>
	public Vector3i oldCenterAxis;
	public Vector3 playerSpawnPositionInBossStage;
	public int bossStageSeed;
	public int dungeonIndex;

	public bool isTutorial;
	public bool isInBossStage;
	public bool isLoaded;

	private volatile bool backgroundThreadWorking;
	private volatile bool needUpdateSkyLight;
	private Thread backgroundThread;
	/// <summary>
	/// Chunks the background thread loaded and lit; the main thread meshes them.
	/// </summary>
	private List<Chunk> chunksToShow;
	private float tickTime;
	private float saveTime;

	/// <summary>
	/// True while chunks are loaded and lit (on the background thread after the first load).
	/// </summary>
	public bool IsBackgroundThreadWorking
	{
		get
		{
			return backgroundThreadWorking;
		}
	}

	/// <summary>
	/// True while the sky light still has to be recalculated.
	/// </summary>
	public bool NeedUpdateSkyLight
	{
		get
		{
			return needUpdateSkyLight;
		}
	}

	private static float[] CreateLightValues()
	{
		// Each level below full is a fifth darker than the one above.
		float[] values = new float[16];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = Mathf.Pow(0.8f, 15 - i);
		}
		return values;
	}

	void Awake()
	{
		base.Awake();
		isTutorial = GlobalData.isTutorial;
		worldRandom = new System.Random();
		// 8, 12 or 16 chunks a side: a boss stage leaves mapSizeLevel * 2 of them on each side of
		// its six-chunk arena and one more ring unseen.
		int width = 8 + 4 * GlobalData.mapSizeLevel;
		map = new Map(width, width);
		lightProcessor = new LightProcessor(new BatchProcessor<Chunk>(), map);
		meshGenerator = new MeshGenerator();
		itemMeshGenerator = new ItemMeshGenerator();
		blockRemover = new BlockRemover(this, map);
		blockAdder = new BlockAdder();
		itemPackage = new ItemPackage();
		foodPackage = new FoodPackage();
		flowerPackage = new FlowerPackage();
		furnaturePackage = new FurnaturePackage();
		toolPackage = new ToolPackage();
		portalController = new PortalController(this, map);
		chestPackageController = new ChestPackageController();
		shop = new Shop();
		// The mount table fills the tamed entity manager, the dungeon table the portal controller.
		AnimalFileReader.SetAnimalAttribute();
	}

	void Start()
	{
		// A tutorial opens no world folder: its chunks are the tutorial map's, in chunks 2 to 5.
		int centerChunk = 0;
		if (isTutorial)
		{
			centerChunk = TUTORIAL_CENTER_CHUNK;
			// The map's old portal, which the portal tutorial travels to, stands built and active.
			portalController.Register(new Vector3i(55, 33, 49));
			portalController.GetPortalList(PortalType.NormalPortal)[0].isActive = true;
		}
		else
		{
			MonoInstance<ChunkProvider>.instance.Open(GlobalData.worldID);
		}
		MonoInstance<ParticleController>.instance.ResetRecycleDistance(map.chunkRectWidthX);
		MonoInstance<AnimalCreator>.instance.IncreaseMaxCountByMapSize(GlobalData.mapSizeLevel);
		// A saved world opens around the place the player left.
		if (WorldDataFile.Read())
		{
			Vector3i start = WorldDataFile.GetPlayerBlock();
			map.InitializeGridChunks(start.x >> 4, start.z >> 4);
		}
		else
		{
			map.InitializeGridChunks(centerChunk, centerChunk);
		}
		List<Chunk> chunks = map.GetAllChunks();
		for (int i = 0; i < chunks.Count; i++)
		{
			GameObject go = Instantiate(chunkPrefab) as GameObject;
			go.name = "Chunk";
			go.transform.parent = transform;
			chunks[i].chunkGameObject = go.GetComponent<ChunkGameObject>();
		}
		// The first load is part of entering the scene; later ones run beside the game.
		StartLoading(chunks, chunks, false);
	}

	/// <summary>
	/// Loads (or generates) the chunks and lights the chunks of lightList, on a background thread
	/// when asked and isUseMultiThread; Update meshes them when done.
	/// </summary>
	private void StartLoading(List<Chunk> chunks, List<Chunk> lightList, bool inBackground)
	{
		backgroundThreadWorking = true;
		needUpdateSkyLight = true;
		if (inBackground && isUseMultiThread)
		{
			backgroundThread = new Thread(() => LoadChunks(chunks, lightList));
			backgroundThread.IsBackground = true;
			backgroundThread.Start();
		}
		else
		{
			LoadChunks(chunks, lightList);
		}
	}

	private void LoadChunks(List<Chunk> chunks, List<Chunk> lightList)
	{
		try
		{
			MonoInstance<ChunkProvider>.instance.LoadChunks(chunks);
			lightProcessor.LightChunks(lightList);
			lightProcessor.SpreadExtBoundarySkyLight(lightList);
			for (int i = 0; i < chunks.Count; i++)
			{
				MonoInstance<AnimalCreator>.instance.SpawnRandomAnimalsOnChunkLoaded(chunks[i]);
			}
			chunksToShow = lightList;
		}
		catch (System.Exception e)
		{
			Debug.LogException(e);
		}
		needUpdateSkyLight = false;
		backgroundThreadWorking = false;
	}

	void Update()
	{
		if (backgroundThreadWorking)
		{
			return;
		}
		if (chunksToShow != null)
		{
			for (int i = 0; i < chunksToShow.Count; i++)
			{
				chunksToShow[i].markedUpdate = true;
			}
			chunksToShow = null;
			map.GenMesh(this);
			if (!isLoaded)
			{
				if (!WorldDataFile.Load())
				{
					PlacePlayer();
				}
				isLoaded = true;
			}
			return;
		}
		if (!isLoaded)
		{
			return;
		}
		// A tutorial map keeps its blocks still until a step enables their updates.
		bool blocksTick = !isTutorial || MonoInstance<TutorialManager>.instance.EnableUpdate;
		tickTime += Time.deltaTime;
		if (tickTime >= TICK_INTERVAL)
		{
			tickTime -= TICK_INTERVAL;
			if (blocksTick)
			{
				map.UpdateTick(this);
			}
			map.SpawnMonster(this);
		}
		if (blocksTick)
		{
			map.RandomUpdateTick(this);
		}
		map.GenMesh(this);
		saveTime += Time.deltaTime;
		if (saveTime >= SAVE_INTERVAL)
		{
			saveTime = 0;
			Save();
		}
		Vector3 pos = player.pos;
		int chunkX = (Mathf.FloorToInt(pos.x) + centerAxis.x) >> 4;
		int chunkZ = (Mathf.FloorToInt(pos.z) + centerAxis.z) >> 4;
		// The boss stage stays where it was built.
		if (!isInBossStage && (chunkX != map.GetChunkRectCenterX() || chunkZ != map.GetChunkRectCenterZ()))
		{
			MoveGrid(chunkX, chunkZ);
		}
	}

	/// <summary>
	/// Centres the grid on a chunk: chunks still inside keep their data, the others are reused for
	/// the chunks that came into the grid, which are loaded and lit with their neighbours.
	/// </summary>
	private void MoveGrid(int chunkX, int chunkZ)
	{
		map.SaveDirtChunks();
		List<Chunk> chunks = map.GetAllChunks();
		int[] oldX = new int[chunks.Count];
		int[] oldZ = new int[chunks.Count];
		for (int i = 0; i < chunks.Count; i++)
		{
			oldX[i] = chunks[i].chunkX;
			oldZ[i] = chunks[i].chunkZ;
		}
		map.ResetMapCenter(chunkX, chunkZ);
		bool[] kept = new bool[chunks.Count];
		Queue<Chunk> spare = new Queue<Chunk>();
		for (int i = 0; i < chunks.Count; i++)
		{
			if (map.IsChunkExist(oldX[i], oldZ[i]))
			{
				chunks[i].chunkX = oldX[i];
				chunks[i].chunkZ = oldZ[i];
				map.SetChunk(chunks[i]);
				kept[(oldX[i] - map.chunkRectMinX) * map.chunkRectWidthZ + oldZ[i] - map.chunkRectMinZ] = true;
			}
			else
			{
				spare.Enqueue(chunks[i]);
			}
		}
		List<Chunk> newChunks = new List<Chunk>();
		List<Chunk> lightList = new List<Chunk>();
		for (int x = 0; x < map.chunkRectWidthX; x++)
		{
			for (int z = 0; z < map.chunkRectWidthZ; z++)
			{
				if (!kept[x * map.chunkRectWidthZ + z])
				{
					Chunk chunk = spare.Dequeue();
					chunk.Clear();
					chunk.markedUpdate = false;
					chunk.chunkX = map.chunkRectMinX + x;
					chunk.chunkZ = map.chunkRectMinZ + z;
					map.SetRectLocalChunk(chunk, x, z);
					newChunks.Add(chunk);
				}
			}
		}
		// The new chunks and those next to them, whose light and decorations they share.
		for (int x = 0; x < map.chunkRectWidthX; x++)
		{
			for (int z = 0; z < map.chunkRectWidthZ; z++)
			{
				bool near = false;
				for (int dx = -1; dx <= 1 && !near; dx++)
				{
					for (int dz = -1; dz <= 1 && !near; dz++)
					{
						int nx = x + dx;
						int nz = z + dz;
						near = nx >= 0 && nz >= 0 && nx < map.chunkRectWidthX && nz < map.chunkRectWidthZ && !kept[nx * map.chunkRectWidthZ + nz];
					}
				}
				if (near)
				{
					lightList.Add(map.GetRectLocalChunk(x, z));
				}
			}
		}
		StartLoading(newChunks, lightList, true);
	}

	/// <summary>
	/// Puts the player on the ground of the first dry column found around the centre of the grid.
	/// </summary>
	private void PlacePlayer()
	{
		int centerX = (map.GetChunkRectCenterX() << 4) + 8;
		int centerZ = (map.GetChunkRectCenterZ() << 4) + 8;
		for (int radius = 0; radius < 24; radius++)
		{
			for (int x = centerX - radius; x <= centerX + radius; x++)
			{
				for (int z = centerZ - radius; z <= centerZ + radius; z++)
				{
					int y = map.GetPrecipitationHeight(x, z);
					if (y > 0 && Block.IsSolid(map.GetBlockType(x, y - 1, z)) && map.GetBlockType(x, y - 1, z) != BlockType.Leaves)
					{
						player.pos = new Vector3(x + 0.5f - centerAxis.x, y, z + 0.5f - centerAxis.z);
						player.lastPosition = player.pos;
						return;
					}
				}
			}
		}
		player.pos = new Vector3(centerX + 0.5f - centerAxis.x, map.GetPrecipitationHeight(centerX, centerZ), centerZ + 0.5f - centerAxis.z);
		player.lastPosition = player.pos;
	}

	void OnDestroy()
	{
		if (backgroundThread != null)
		{
			backgroundThread.Join();
		}
		Save();
	}

	/// <summary>
	/// Android pauses the game when the player leaves it; a paused game may never come back.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			Save();
		}
	}

	/// <summary>
	/// Saves the changed chunks and the world's file; nothing in a boss stage, whose arena is not
	/// the world's and which leaves the world as it was saved on entering.
	/// </summary>
	public void Save()
	{
		if (isLoaded && !isInBossStage)
		{
			// A background load ends first, so that no chunk is saved while it is being filled.
			if (backgroundThread != null)
			{
				backgroundThread.Join();
			}
			map.SaveDirtChunks();
			WorldDataFile.Save();
			GlobalDataFile.SaveData();
		}
	}

	public void CancelDropItem()
	{
		handHolder.CancelDropItem();
	}

	/// <summary>
	/// Places the current block of the hand at a scene point (just inside the cell to fill).
	/// </summary>
	public void AddBlockAt(Vector3 localPoint)
	{
		int id = handHolder.currentHoldItemId;
		bool isWaterBucket = id == Item.waterBucket.id;
		if (isWaterBucket)
		{
			blockAdder.ChangeCurrentBlockType(BlockType.WaterStill);
		}
		else if (id >= 0 && id < 256)
		{
			blockAdder.ChangeCurrentBlockType((BlockType)id);
		}
		else
		{
			return;
		}
		if (blockAdder.AddBlockAt(this, localPoint))
		{
			// A poured bucket is empty again; a placed block leaves the package.
			if (isWaterBucket)
			{
				handHolder.ChangeCurrentHoldItem(Item.emptyBucket.id);
			}
			else
			{
				handHolder.RemoveCurrentHoldItem(false);
			}
		}
	}

	/// <summary>
	/// Moves the player to a scene position; the grid follows in Update. From the boss stage the
	/// world's own chunks are loaded around the position first.
	/// </summary>
	public void TransportPlayer(Vector3 position)
	{
		if (isInBossStage)
		{
			isInBossStage = false;
			MonoInstance<AnimalCreator>.instance.RecycleAllUnused();
			MonoInstance<FallObjectController>.instance.RecycleAllUnused();
			MonoInstance<GameSceneController>.instance.uiPlaying.SetBossHealthVisibility(false);
			ResetGrid((Mathf.FloorToInt(position.x) + centerAxis.x) >> 4, (Mathf.FloorToInt(position.z) + centerAxis.z) >> 4);
			StartLoading(map.GetAllChunks(), map.GetAllChunks(), false);
		}
		player.pos = position;
		player.lastPosition = position;
	}

	/// <summary>
	/// Leaves the world (saved as it is) for the dungeon's boss stage: the consumables are used, the
	/// grid is centred on chunk 0 and its boss-stage chunks are built as the walled arena of the
	/// dungeon's biome, the player stands in its middle and the boss at its far side.
	/// </summary>
	public void EnterBossStage(DungeonPortalInfo portalInfo, int index)
	{
		DungeonInfo info = portalInfo.dungeonInfo;
		for (int i = 0; i < info.consumableItems.Count; i++)
		{
			itemPackage.RemoveItem(info.consumableItems[i].id, info.consumableItems[i].count);
		}
		Save();
		// The world's creatures and items on the ground stay in its chunk files.
		MonoInstance<AnimalCreator>.instance.RecycleAllUnused();
		MonoInstance<FallObjectController>.instance.RecycleAllUnused();
		isInBossStage = true;
		dungeonIndex = index;
		bossStageSeed = worldRandom.Next();
		ResetGrid(0, 0);
		List<Chunk> stage = map.GetAllChunksInBossStage();
		for (int i = 0; i < stage.Count; i++)
		{
			MonoInstance<ChunkProvider>.instance.GenerateBossStage(stage[i], Biome.biomeList[info.biomeID]);
		}
		lightProcessor.LightChunks(stage);
		lightProcessor.SpreadExtBoundarySkyLight(stage);
		// The visible part of the stage, whose inner ring is where its monsters spawn.
		map.GetAllVisibleChunksInBossStage();
		chunksToShow = map.GetAllChunks();
		playerSpawnPositionInBossStage = new Vector3(0.5f - centerAxis.x, map.GetPrecipitationHeightInBossStage(0, 0), 0.5f - centerAxis.z);
		player.pos = playerSpawnPositionInBossStage;
		player.lastPosition = player.pos;
		Vector3 bossPos = new Vector3(0.5f - centerAxis.x, map.GetPrecipitationHeightInBossStage(0, BOSS_DISTANCE), BOSS_DISTANCE + 0.5f - centerAxis.z);
		MonoInstance<AnimalCreator>.instance.SpawnBoss(info.monsterID, bossPos, info.dropoutItems, info.healthRadio, info.damageRadio, info.defenseRadio);
		MonoInstance<GameSceneController>.instance.uiPlaying.SetBossHealth(1f);
	}

	/// <summary>
	/// Centres the grid on a chunk with every chunk emptied, to be filled again.
	/// </summary>
	private void ResetGrid(int chunkX, int chunkZ)
	{
		// A load still running on the background thread ends first.
		if (backgroundThread != null)
		{
			backgroundThread.Join();
		}
		map.ResetMapCenter(chunkX, chunkZ);
		List<Chunk> chunks = map.GetAllChunks();
		for (int i = 0; i < chunks.Count; i++)
		{
			chunks[i].Clear();
			chunks[i].markedUpdate = false;
		}
	}

	public int GetSurvivedDays()
	{
		return (int)(MonoInstance<TimeManager>.instance.time / MonoInstance<DayNightCycleController>.instance.dayLength);
	}
}
