/// <summary>
/// Chest.
/// </summary>
public class BlockChest : Block
{
	public BlockChest(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
