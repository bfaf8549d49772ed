using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Climate of a column: tints of leaves and wood, the tree that saplings grow into and the
/// creatures that spawn. Chunks store the index into biomeList per column.
/// </summary>
public class Biome
{
	public static Biome plain = new Biome(0, new Color(0.47f, 0.75f, 0.3f), Color.white);

	public static Biome[] biomeList = new Biome[] { plain };

	public int biomeID;
	public Color leavesColor;
	public Color woodColor;
	/// <summary>
	/// Null when saplings do not grow in this biome.
	/// </summary>
	public ITreeGenerator treeGenerator;
	private Dictionary<EntityLivingType, List<EntityGroupEntry>> spawnLists = new Dictionary<EntityLivingType, List<EntityGroupEntry>>();

	public Biome(int biomeID, Color leavesColor, Color woodColor)
	{
		this.biomeID = biomeID;
		this.leavesColor = leavesColor;
		this.woodColor = woodColor;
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
		if (!spawnLists.TryGetValue(type, out list))
		{
			list = new List<EntityGroupEntry>();
			spawnLists[type] = list;
		}
		return list;
	}
}
