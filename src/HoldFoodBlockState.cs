/*
 * Food that is also a block. A tap places it like a held block, and an entity hit can tame, mount
 * or attack. Holding a touch eats it when eatable, as in HoldFoodState.
 */
using UnityEngine;
using System.Xml.Serialization;

public class HoldFoodBlockState : HoldFoodState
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
				if (!Block.blocks[rayHitInfo.blockEntityUnion.id].OnHit(rayHitInfo.hitAABB))
				{
					World.instance.AddBlockAt(rayHitInfo.point + ray.direction.normalized * 0.01f);
				}
			}
			else
			{
				EntityLiving entityLiving = rayHitInfo.blockEntityUnion.entity as EntityLiving;
				if (entityLiving != null)
				{
					// A ridable, untamed creature only reacts to its own feed item. One item is
					// used up only when AddFavorability returns true; the wrong food does nothing.
					if (entityLiving.isRidable && !entityLiving.isTamed)
					{
						if (HandState.handHolder.currentHoldItemId == entityLiving.feedItemID && entityLiving.AddFavorability())
						{
							HandState.handHolder.RemoveCurrentHoldItem(false);
						}
					}
					else if (entityLiving.isTamed)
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
}
