/// <summary>
/// A portal block whose extra amethyst-ore drop and teardown apply only when its metaData is
/// non-zero.
/// </summary>
public class BlockPortal:Block{
	
	public BlockPortal(BlockType type) : base(type){
		
	}

	public BlockPortal(BlockType type, DiggingType material) : base(type,material){
		
	}

	/// <summary>
	/// 获取额外的掉落物
	/// </summary>
	public override int GetExtraDropItem(int metaData){
		return metaData == 0 ? -1 : Item.amethystOre.id;
	}

	/// <summary>
	/// 方块销毁时
	/// </summary>
	public override void OnBlockDestroy(World world, int worldX, int worldY, int worldZ){
		// A zero metaData skips the portal controller entirely on destroy.
		if (world.map.GetBlockMetaData(worldX, worldY, worldZ) > 0){
			world.portalController.Destroy(new Vector3i(worldX, worldY, worldZ), this.type);
		}
	}
}
