using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Climate of a column: its ground blocks, tints of leaves and wood, the decorations a new chunk
/// gets, the tree that saplings grow into and the creatures that spawn. Chunks store the index
/// into biomeList per column.
/// </summary>
public class Biome
{
	public static Biome plain = new Biome(0, new Color(0.47f, 0.75f, 0.3f), Color.white, BlockType.GrassLand, BlockType.Dirt);
	public static Biome forest = new Biome(1, new Color(0.36f, 0.66f, 0.22f), Color.white, BlockType.GrassLand, BlockType.Dirt);
	public static Biome desert = new Biome(2, new Color(0.75f, 0.72f, 0.35f), Color.white, BlockType.Sand, BlockType.SandStone);
	public static Biome corroded = new Biome(3, new Color(0.55f, 0.4f, 0.6f), new Color(0.8f, 0.75f, 0.85f), BlockType.CorrodedDirtSurface, BlockType.CorrodedDirt);

	public static Biome[] biomeList = new Biome[] { plain, forest, desert, corroded };

	public int biomeID;
	public Color leavesColor;
	public Color woodColor;
	/// <summary>
	/// The top block of a column above the sea and the three blocks under it.
	/// </summary>
	public BlockType surfaceBlock;
	public BlockType fillerBlock;
	/// <summary>
	/// Run in this order on each new chunk whose biome (at its centre) this is.
	/// </summary>
	public List<DecorationGenerator> decorations = new List<DecorationGenerator>();
	/// <summary>
	/// Null when saplings do not grow in this biome.
	/// </summary>
	public ITreeGenerator treeGenerator;
	private Dictionary<EntityLivingType, List<EntityGroupEntry>> spawnLists = new Dictionary<EntityLivingType, List<EntityGroupEntry>>();

	static Biome()
	{
		// Ores first, so trees and plants above ground never stand on a spot an ore later takes.
		foreach (Biome biome in biomeList)
		{
			biome.decorations.Add(new OreGenerator(BlockType.DarkIronOre, 5, 60, 4, 80));
			biome.decorations.Add(new OreGenerator(BlockType.GoldOre, 5, 36, 2, 60));
			biome.decorations.Add(new OreGenerator(BlockType.AmethystOre, 5, 28, 1, 50));
			biome.decorations.Add(new OreGenerator(BlockType.MagicCrystal, 5, 20, 1, 30));
		}
		TreeGenerator plainTrees = new TreeGenerator(4, 7, 3, 25);
		plain.decorations.Add(plainTrees);
		plain.decorations.Add(new WaterPlantGenerator((int)BlockType.WaterLily, 4, 40));
		plain.treeGenerator = plainTrees;
		TreeGenerator forestTrees = new TreeGenerator(5, 8, 8, 70);
		forest.decorations.Add(forestTrees);
		forest.decorations.Add(new WaterPlantGenerator((int)BlockType.WaterLilyPad, 3, 40));
		forest.treeGenerator = forestTrees;
		desert.decorations.Add(new CactusGenerator(4, 4, 50));
		corroded.decorations.Add(new LightCorrodedDirtGenerator(2, 60));
		// Creatures by entity id (the AnimalType index), chance per thousand and group size.
		AddSpawn(plain, AnimalType.hen, 100, 2, 4);
		AddSpawn(plain, AnimalType.horse, 40, 1, 2);
		AddSpawn(plain, AnimalType.hag, 60, 1, 2);
		AddSpawn(forest, AnimalType.hen, 80, 2, 3);
		AddSpawn(forest, AnimalType.hag, 80, 1, 2);
		AddSpawn(desert, AnimalType.horse, 40, 1, 2);
		AddSpawn(desert, AnimalType.hag, 60, 1, 1);
		AddSpawn(corroded, AnimalType.hag, 120, 1, 2);
	}

	private static void AddSpawn(Biome biome, AnimalType type, int permillage, int minCount, int maxCount)
	{
		biome.GetSpawnListByType(EntityLivingType.Animal).Add(new EntityGroupEntry((int)type, permillage, minCount, maxCount));
	}

	public Biome(int biomeID, Color leavesColor, Color woodColor, BlockType surfaceBlock, BlockType fillerBlock)
	{
		this.biomeID = biomeID;
		this.leavesColor = leavesColor;
		this.woodColor = woodColor;
		this.surfaceBlock = surfaceBlock;
		this.fillerBlock = fillerBlock;
	}

	public Color GetLeavesColor()
	{
		return leavesColor;
	}

	public Color GetWoodColor()
	{
		return woodColor;
	}

	public ITreeGenerator GetTreeGenerator()
	{
		return treeGenerator;
	}

	/// <summary>
	/// The spawn entries of one kind; an empty list when there are none.
	/// </summary>
	public List<EntityGroupEntry> GetSpawnListByType(EntityLivingType type)
	{
		List<EntityGroupEntry> list;
		lock (spawnLists)
		{
			if (!spawnLists.TryGetValue(type, out list))
			{
				list = new List<EntityGroupEntry>();
				spawnLists[type] = list;
			}
		}
		return list;
	}
}
