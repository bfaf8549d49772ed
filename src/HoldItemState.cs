using UnityEngine;

/// <summary>
/// Holding a plain item that is neither a block, a tool nor food: it digs and taps as the free
/// hand, and a water bucket pours its water next to the tapped face.
/// </summary>
public class HoldItemState : FreeHandState
{
	public override void OnInputClick(Vector2 touchPos)
	{
		if (HandState.handHolder.currentHoldItemId != Item.waterBucket.id)
		{
			base.OnInputClick(touchPos);
			return;
		}
		HandState.handHolder.OnHit();
		PhysicsHelper.RayHitInfo rayHitInfo;
		Ray ray = Camera.mainCamera.ScreenPointToRay(touchPos);
		if (PhysicsHelper.RayCast(ray, out rayHitInfo, this.rayCastDistance, this.rayCastEntityDistance, true, true) && rayHitInfo.blockEntityUnion.IsBlock())
		{
			if (!Block.blocks[rayHitInfo.blockEntityUnion.id].OnHit(rayHitInfo.hitAABB))
			{
				World.instance.AddBlockAt(rayHitInfo.point + ray.direction.normalized * 0.01f);
			}
		}
	}
}
