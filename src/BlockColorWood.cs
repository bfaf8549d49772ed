using UnityEngine;

/// <summary>
/// Painted wood blocks: they share one image and take the colour their type names.
/// </summary>
public class BlockColorWood : Block
{
	public BlockColorWood(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public override Color ColorMultiplier(Biome biome, BlockType type)
	{
		switch (type)
		{
		case BlockType.YellowWood:
			return new Color(0.95f, 0.85f, 0.3f);
		case BlockType.RedWood:
			return new Color(0.8f, 0.25f, 0.2f);
		case BlockType.GreenWood:
			return new Color(0.35f, 0.7f, 0.3f);
		case BlockType.BlueWood:
			return new Color(0.3f, 0.45f, 0.85f);
		case BlockType.PurpleWood:
			return new Color(0.6f, 0.35f, 0.75f);
		case BlockType.BlackWood:
			return new Color(0.2f, 0.2f, 0.2f);
		case BlockType.OrangeWood:
			return new Color(0.95f, 0.55f, 0.2f);
		default:
			return Color.white;
		}
	}
}
