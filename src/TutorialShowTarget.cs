/*
 * Turns the player to face a point. Enter locks rotation, movement and interaction, stops the
 * player and computes the rotation from the camera to targetPosition. Each CheckComplete call
 * moves the player toward that rotation and finishes within 1 degree, after which OnComplete snaps
 * to it exactly. Subclasses set targetPosition before calling base.Enter.
 */
using UnityEngine;

public class TutorialShowTarget : Tutorial
{
    protected Vector3 targetPosition;
    Quaternion targetRotation;
    float startTime;

    public TutorialShowTarget(Vector3 position)
    {
        this.targetPosition = position;
    }
    
    public override bool CheckComplete()
    {
        float angle = Quaternion.Angle(MonoInstance<World>.instance.player.GetRotation(), targetRotation);

        if (angle < 1f)
            return true;

        // The Lerp factor grows by 0.08 per second since Enter and is clamped at 1, e.g. 5 s gives
        // 0.4 and 12.5 s or more gives 1; because it starts from the current rotation each call,
        // every call closes that fraction of the remaining angle.
        MonoInstance<World>.instance.player.SetRotation(Quaternion.Lerp(MonoInstance<World>.instance.player.GetRotation(), targetRotation, (MonoInstance<TimeManager>.instance.time - startTime) * 0.08f));
        return false;
    }
    
    public override void Enter()
    {
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;

        startTime = MonoInstance<TimeManager>.instance.time;

        MonoInstance<World>.instance.player.StopMove();
        Vector3 startPosition = MonoInstance<World>.instance.player.trCamera.position;
        Vector3 direction = this.targetPosition - startPosition;
        this.targetRotation = Quaternion.LookRotation(direction);
    }

    public override void OnComplete()
    {
        MonoInstance<World>.instance.player.SetRotation(this.targetRotation);
    }
}
