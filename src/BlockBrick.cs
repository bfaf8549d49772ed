using UnityEngine;

/// <summary>
/// Brick blocks: red and grey bricks share one image and differ by their tint.
/// </summary>
public class BlockBrick : Block
{
	public BlockBrick(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public override Color ColorMultiplier(Biome biome, BlockType type)
	{
		return type == BlockType.RedBrick ? new Color(0.75f, 0.35f, 0.3f) : new Color(0.6f, 0.6f, 0.6f);
	}
}
