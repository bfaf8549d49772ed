/*
 * The base block of a portal. Adding it registers its world position with the portal controller,
 * destroying it tears the portal down and unregisters that position, and hitting it opens the
 * portal outside the boss stage.
 */
using UnityEngine;

public class BlockPortalBase:Block{
	public BlockPortalBase(BlockType type) : base(type){
		
	}

	public BlockPortalBase(BlockType type, DiggingType material) : base(type, material){
		
	}

	public override int GetExtraDropItem(int metaData){
		return metaData == 0 ? -1 : Item.amethystOre.id;
	}

	public override void OnBlockAdd(World world, int worldX, int worldY, int worldZ){
		Vector3i worldPos = new Vector3i(worldX, worldY, worldZ);
		MonoInstance<World>.instance.portalController.Register(worldPos);
	}

	public override void OnBlockDestroy(World world, int worldX, int worldY, int worldZ){
		// Destroy runs first, before UnRegister removes the position.
		world.portalController.Destroy(new Vector3i(worldX, worldY, worldZ), this.type);
		world.portalController.UnRegister(new Vector3i(worldX, worldY, worldZ));
	}

	/// <summary>
	/// 点击时，打开传送门
	/// </summary>
	/// <param name="hitAABB">Hit AAB.</param>
	public override bool OnHit(AABB hitAABB){
		if(!MonoInstance<World>.instance.isInBossStage){
			MonoInstance<AudioManager>.instance.PlayBlockInterface();
			// getPos() gives a local position, so adding centerAxis converts it back to the world
			// position the controller expects.
			Vector3i pos = hitAABB.getPos() + MonoInstance<World>.instance.centerAxis;
			MonoInstance<World>.instance.portalController.OpenPortal(pos);
		}
		return true;
	}
}
