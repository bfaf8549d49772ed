/*
 * A wood block tinted with the biome's wood colour. The position-based overload looks the biome up
 * through the map instead of taking it directly.
 */
using UnityEngine;

public class BlockWood : Block
{
	public BlockWood (BlockType type) : base(type){
	}
	
	public BlockWood (BlockType type, Block.DiggingType material) : base(type, material){
	}
	
	public override Color ColorMultiplier (Biome biome, BlockType type)
	{
		return biome.GetWoodColor ();
	}

	[System.Obsolete("To avoid data race, directly get color from biome")]
	public override Color ColorMultiplier (Map map, int worldX, int worldY, int worldZ)
	{
		return Biome.biomeList[map.GetBiomeAt(worldX, worldZ)].GetWoodColor ();
	}
}
