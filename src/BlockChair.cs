/// <summary>
/// Chair.
/// </summary>
public class BlockChair : Block
{
	public BlockChair(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
