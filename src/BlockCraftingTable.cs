/// <summary>
/// Crafting table.
/// </summary>
public class BlockCraftingTable : Block
{
	public BlockCraftingTable(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
