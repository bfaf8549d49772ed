/// <summary>
/// Small plants (flowers, mushroom); the base of LightFlower and Reed.
/// </summary>
public class BlockFlower : Block
{
	public BlockFlower(BlockType type) : base(type)
	{
	}

	public BlockFlower(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
