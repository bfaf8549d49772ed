/*
 * Turns the player toward the animal to be tamed, with rotation, movement and interaction locked.
 * If TutorialManager has no entityToBeTamed yet, Enter spawns a horse at a fixed point and then
 * fills entityToBeTamed through GetTargetEntity with the constructor's ID. CheckComplete ends the
 * step once the player faces within 1 degree of the target rotation, or after one second in any
 * case, and OnComplete sets the rotation directly.
 */
using UnityEngine;

public class TutorialShowMount : Tutorial
{
    int entityID;

    float startTime;
    Vector3 targetPosition;
    Quaternion targetRotation;

    public TutorialShowMount(int id)
    {
        this.entityID = id;
    }

    public override bool CheckComplete()
    {
        // Nothing in this class turns the player gradually, so the step normally ends at the
        // one-second mark and OnComplete snaps the rotation.
        if (Quaternion.Angle(MonoInstance<World>.instance.player.GetRotation(), targetRotation) < 1f)
            return true;

        if (MonoInstance<TimeManager>.instance.time - startTime < 1f)
            return false;

        return true;
    }

    public override void Enter()
    {
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;

        if (MonoInstance<TutorialManager>.instance.entityToBeTamed == null)
        {
            Quaternion rotation = Quaternion.LookRotation(MonoInstance<World>.instance.player.pos - new Vector3(54.5f, 33f, 70.5f));

            AnimalCreateRequest request = new AnimalCreateRequest(AnimalType.horse, new Vector3(54.5f, 33f, 70.5f), rotation, 1f, -1);
            MonoInstance<TutorialManager>.instance.entityEnemy = MonoInstance<AnimalCreator>.instance.Create(request);
            MonoInstance<TutorialManager>.instance.entityEnemy.StopAllAction(false);
            MonoInstance<TutorialManager>.instance.entityEnemy.animationController.PlayAnimWalk();

            // entityToBeTamed is read through GetTargetEntity with the stored ID; the horse just
            // created is kept separately as entityEnemy.
            MonoInstance<TutorialManager>.instance.entityToBeTamed = MonoInstance<AnimalCreator>.instance.GetTargetEntity(entityID);
        }

        this.targetPosition = MonoInstance<TutorialManager>.instance.entityToBeTamed.pos;
        // The aim point is raised by half the entity's height, e.g. pos.y 33 and Height 2 give a
        // target y of 34.
        this.targetPosition.y += MonoInstance<TutorialManager>.instance.entityToBeTamed.Height / 2f;
        MonoInstance<TutorialManager>.instance.entityToBeTamed.StopAllAction(true);

        startTime = MonoInstance<TimeManager>.instance.time;

        MonoInstance<World>.instance.player.StopMove();
        Vector3 startPosition = MonoInstance<World>.instance.player.trCamera.position;
        Vector3 direction = this.targetPosition - startPosition;
        // The direction starts at the camera position, not player.pos, so this is the rotation
        // that points the camera at the target point.
        this.targetRotation = Quaternion.LookRotation(direction);
    }

    public override void OnComplete()
    {
        MonoInstance<World>.instance.player.SetRotation(this.targetRotation);
    }
}
