/*
 * A wheat crop with five growth stages, metadata 0 to 4, whose growth constants are passed to
 * BlockCrop. Each stage has its own collision box, and a fully grown plant also drops ripe wheat.
 * In the tutorial, the planted position is handed to the TutorialManager.
 */
using UnityEngine;
using System;

public class BlockWheat : BlockCrop
{
	private const int GROWTH_PROBABILITY = 180;
	private const int GROWTH_WET_PROBABILITY = 150;
	public const int MAX_META_DATA = 4;

	static float[][] wheatAABBOffset;

	public BlockWheat (BlockType type) : base(type, MAX_META_DATA, GROWTH_PROBABILITY, GROWTH_WET_PROBABILITY){
	}
	
	public BlockWheat (BlockType type, Block.DiggingType material) : base(type, material, MAX_META_DATA, GROWTH_PROBABILITY, GROWTH_WET_PROBABILITY){
	}
	
	
	
	/// <summary>
	/// Built once for the type. Entry i is the box for growth stage i, and its fifth value rises
	/// from 0.2 to 0.9.
	/// </summary>
	static BlockWheat()
	{
		wheatAABBOffset = new float[5][] {
			new float[6]{ 0.0f, 0.0f, 0.0f, 1, 0.2f, 1 },
			new float[6]{ 0.0f, 0.0f, 0.0f, 1, 0.6f, 1 },
			new float[6]{ 0.0f, 0.0f, 0.0f, 1, 0.7f, 1 },
			new float[6]{ 0.0f, 0.0f, 0.0f, 1, 0.8f, 1 },
			new float[6]{ 0.0f, 0.0f, 0.0f, 1, 0.9f, 1 }
		};
	}
	
	
	/// <summary>
	/// The tutorial ripens and shows the wheat it sowed (a map position).
	/// </summary>
	public override void OnBlockAdd(World world, int worldX, int worldY, int worldZ)
	{
		// Outside the tutorial this method does nothing.
		if (world.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.WheatPos = new Vector3i(worldX, worldY, worldZ);
		}
	}

	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
	{
		meshGenerator.AddWheat (chunk, blockX, blockY, blockZ, x, y, z, blockLight);
	}
	
	/// <summary>
	/// Metadata outside 0 to MAX_META_DATA gets null rather than an index exception.
	/// </summary>
	public override float[] GetAABBOffset (int metaData)
	{
		if (metaData >= 0 && metaData <= MAX_META_DATA) {
			return wheatAABBOffset [metaData];
		}
		return null;
	}

	public override int GetDropQuantity (int metaData)
	{
		// Integer Random.Range excludes its upper bound, so a ripe plant drops 1 to 3; any earlier
		// stage drops 1.
		if (metaData == MAX_META_DATA) {
			return UnityEngine.Random.Range(1, 4);
		} else {
			return 1;
		}
	}
	public override int GetExtraDropItem (int metaData)
	{
		if (metaData == MAX_META_DATA) {
			return Item.ripeWheat.id;
		} else {
			return -1;
		}
	}
}
