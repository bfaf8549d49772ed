using UnityEngine;

/// <summary>
/// Leaves of the corroded land: the leaves image with a withered tint.
/// </summary>
public class BlockCorrodedLeaves : Block
{
	public BlockCorrodedLeaves(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public override Color ColorMultiplier(Biome biome, BlockType type)
	{
		return new Color(0.55f, 0.4f, 0.6f);
	}
}
