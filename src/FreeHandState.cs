/// <summary>
/// Handles a tap with an empty hand. It calls handHolder.OnHit, then casts a ray from the main
/// camera through the touch point with both reach limits raised by 2. A block that is hit gets its
/// own OnHit with the hit box, and a tamed living entity is mounted. Any other entity takes the
/// player's damage, and an attack is reported as complete.
/// </summary>
public class FreeHandState : HandState {
    public override void OnInputClick(UnityEngine.Vector2 touchPos) {
        HandState.handHolder.OnHit();

        UnityEngine.Debug.Log("(Vector3) touchPos === " + (UnityEngine.Vector3) touchPos);

        PhysicsHelper.RayHitInfo rayHitInfo;
        if (PhysicsHelper.RayCast(
                UnityEngine.Camera.mainCamera.ScreenPointToRay(
                    (UnityEngine.Vector3) touchPos), 
                out rayHitInfo, 
                base.rayCastDistance + 2f, 
                base.rayCastEntityDistance + 2f, false, true)) {
            if (rayHitInfo.blockEntityUnion.IsBlock()) {
                Block.blocks[rayHitInfo.blockEntityUnion.id].OnHit(rayHitInfo.hitAABB);
            } else {
                EntityLiving entityLiving = 
                    rayHitInfo.blockEntityUnion.entity as EntityLiving;
                if (entityLiving != null && entityLiving.isTamed) {
                    HandState.player.Mount(entityLiving, true);
                } else {
                    rayHitInfo.blockEntityUnion.entity.OnDamage(DamageType.Entity, HandState.player.GetDamage());
                    HandState.player.OnActionComplete(PlayerAction.Attack, 1f);
                }
            }
        }
    }
}
