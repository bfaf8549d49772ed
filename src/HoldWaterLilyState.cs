using UnityEngine;

/// <summary>
/// Holding a water lily or lily pad: the ray stops at water, so a tap places it on the water.
/// </summary>
public class HoldWaterLilyState : HandState
{
	public override void OnInputClick(Vector2 touchPos)
	{
		HandState.handHolder.OnHit();
		PhysicsHelper.RayHitInfo rayHitInfo;
		Ray ray = Camera.mainCamera.ScreenPointToRay(touchPos);
		if (PhysicsHelper.RayCast(ray, out rayHitInfo, this.rayCastDistance, this.rayCastEntityDistance, true, false) && rayHitInfo.blockEntityUnion.IsBlock())
		{
			if (!Block.blocks[rayHitInfo.blockEntityUnion.id].OnHit(rayHitInfo.hitAABB))
			{
				World.instance.AddBlockAt(rayHitInfo.point + ray.direction.normalized * 0.01f);
			}
		}
	}
}
