using UnityEngine;

public class BlockPortalBoss:Block{
	public BlockPortalBoss(BlockType type) : base(type){
		
	}
	
	public BlockPortalBoss(BlockType type, DiggingType material) : base(type, material){
		
	}

	/// <summary>
	/// 获取额外的掉落物
	/// </summary>
	public override int GetExtraDropItem(int metaData){
		// Never gives an extra drop, whatever the metaData.
		return -1;
	}

	/// <summary>
	/// A tap on the portal back from the boss stage opens its window.
	/// </summary>
	public override bool OnHit(AABB hitAABB){
		MonoInstance<AudioManager>.instance.PlayBlockInterface();
		MonoInstance<World>.instance.portalController.OpenPortal(hitAABB.getPos() + MonoInstance<World>.instance.centerAxis);
		return true;
	}
}
