/// <summary>
/// Cactus.
/// </summary>
public class BlockCactus : Block
{
	public BlockCactus(BlockType type) : base(type)
	{
	}
}
