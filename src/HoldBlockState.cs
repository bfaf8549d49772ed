/*
 * Handles a tap while a block is held. A block hit that the block's own OnHit does not take places
 * the held block at the hit point pushed 0.01 into the hit block. A tamed creature is mounted, and
 * any other entity takes the player's damage as an attack.
 */
using UnityEngine;
using System.Xml.Serialization;

public class HoldBlockState : HandState
{
	public override void OnInputClick(Vector2 touchPos)
	{
		HandState.handHolder.OnHit();
		PhysicsHelper.RayHitInfo rayHitInfo;
		Ray ray = Camera.mainCamera.ScreenPointToRay(touchPos);
		if (PhysicsHelper.RayCast(ray, out rayHitInfo, this.rayCastDistance, this.rayCastEntityDistance, false, true))
		{
			if (rayHitInfo.blockEntityUnion.IsBlock())
			{
				// Placement happens only when OnHit returns false.
				if (!Block.blocks[rayHitInfo.blockEntityUnion.id].OnHit(rayHitInfo.hitAABB))
				{
					World.instance.AddBlockAt(rayHitInfo.point + ray.direction.normalized * 0.01f);
				}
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
