/*
 * Places cactus columns on sand while decorating a chunk; the attempt count, chance and height
 * limit are set at construction.
 */
using UnityEngine;
using System;

public class CactusGenerator : DecorationGenerator
{
	int countPerChunk;
	int maxHeight;
	int probabilityPercentage;

	public CactusGenerator (int height, int count, int probabilityPercentage)
	{
		this.countPerChunk = count;
		this.maxHeight = height;
		this.probabilityPercentage = probabilityPercentage;
	}

	public override void Decorate (Chunk chunk, System.Random rand)
	{
		int randomBlockX = chunk.chunkX * Block.ChunkWidth + 1;
		int randomBlockZ = chunk.chunkZ * Block.ChunkWidth + 1;
		
		for (int i = 0; i < countPerChunk; i++) {
			// The random calls happen in a fixed order on the shared generator, so the same seed
			// yields the same cacti.
			if (rand.Next (100) < probabilityPercentage) {
				// Each coordinate lands 1 to 30 blocks past the chunk origin.
				int x = randomBlockX + rand.Next (30);
				int z = randomBlockZ + rand.Next (30);
				
				int searchHeight = MonoInstance<World>.instance.map.GetPrecipitationHeight (x, z);
				if (searchHeight >= 1 && searchHeight < 100 &&
				    MonoInstance<World>.instance.map.GetBlockType (x, searchHeight-1, z) == BlockType.Sand) {
					
					// Grows rand.Next(maxHeight) blocks up from the surface, which is 0 to
					// maxHeight - 1, and stops at the first non-air cell; maxHeight 3 gives at
					// most two.
					for (int y = searchHeight + rand.Next (maxHeight); searchHeight < y; searchHeight++) {
						if (MonoInstance<World>.instance.map.GetBlockType (x, searchHeight, z) != BlockType.Air) {
							break;
						}
						MonoInstance<World>.instance.map.SetBlockType (x, searchHeight, z,
						                                               BlockType.Cactus);
					}
				}
			}
		}
	}
}
