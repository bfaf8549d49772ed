/// <summary>
/// Crafting table: a tap opens the package's crafting tab with the workbench recipes.
/// </summary>
public class BlockCraftingTable : Block
{
	public BlockCraftingTable(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public override bool OnHit(AABB hitAABB)
	{
		MonoInstance<AudioManager>.instance.PlayBlockInterface();
		MonoInstance<GameSceneController>.instance.uiPackage.uiTabCrafting.ShowWorkbench();
		return true;
	}
}
