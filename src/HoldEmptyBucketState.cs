/*
 * Empty bucket handling: a tap swings and passes a block hit to the block's OnHit. A tamed
 * creature is mounted and any other entity is attacked with the player's damage. Holding a touch
 * digs as in the base state.
 */
using UnityEngine;
using System.Xml.Serialization;

public class HoldEmptyBucketState : HandState
{
	public override void OnInputClick(Vector2 touchPos)
	{
		HandState.handHolder.OnHit();
		PhysicsHelper.RayHitInfo rayHitInfo;
		if (PhysicsHelper.RayCast(Camera.mainCamera.ScreenPointToRay(touchPos), out rayHitInfo, this.rayCastDistance, this.rayCastEntityDistance, false, false))
		{
			if (rayHitInfo.blockEntityUnion.IsBlock())
			{
				// The result of OnHit is ignored, so the bucket never places a block.
				Block.blocks[rayHitInfo.blockEntityUnion.id].OnHit(rayHitInfo.hitAABB);
			}
			else
			{
				EntityLiving entityLiving = rayHitInfo.blockEntityUnion.entity as EntityLiving;
				if (entityLiving != null && entityLiving.isTamed)
				{
					HandState.player.Mount((rayHitInfo.blockEntityUnion.entity as EntityLiving), true);
				}
				else
				{
					rayHitInfo.blockEntityUnion.entity.OnDamage(DamageType.Entity, HandState.player.GetDamage());
					HandState.player.OnActionComplete(PlayerAction.Attack, 1f);
				}
			}
		}
	}
}
