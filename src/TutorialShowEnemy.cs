/*
 * Shows a small message at the top, spawns a snowman at the given position facing the player, and
 * completes on a tap or left click once at least one second has passed since Enter. Enter sets the
 * start time and message entry that CheckComplete and OnComplete read, so it has to run first.
 */
using UnityEngine;

public class TutorialShowEnemy : Tutorial
{
    const float DURATION_TIME = 1f;

    UITutorialMessageEntry messageEntry;
    Vector3 spawnPosition;

    float startTime;

    public TutorialShowEnemy(Vector3 position)
    {
        this.description = GlobalStringManager.dict["tutorial_show_enemy"];
        this.spawnPosition = position;
    }

    public override bool CheckComplete()
    {
        // Any input in the first second is ignored, e.g. a tap 0.4 s after Enter still returns
        // false.
        if (MonoInstance<TimeManager>.instance.time - startTime < DURATION_TIME)
            return false;

        if (Input.touchCount <= 0 && !Input.GetMouseButtonDown(0))
            return false;

        return true;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Top);
        startTime = MonoInstance<TimeManager>.instance.time;

        // Player position minus spawn position gives the direction from the spawn point toward the
        // player, so the snowman starts facing the player.
        Quaternion rotation = Quaternion.LookRotation(MonoInstance<World>.instance.player.pos - spawnPosition);

        AnimalCreateRequest request = new AnimalCreateRequest(AnimalType.snowman, spawnPosition, rotation, 1f, -1);
        // The new entity is kept on TutorialManager as entityEnemy, and the next two lines act on
        // that stored entity.
        MonoInstance<TutorialManager>.instance.entityEnemy = MonoInstance<AnimalCreator>.instance.Create(request);
        MonoInstance<TutorialManager>.instance.entityEnemy.StopAllAction(false);
        MonoInstance<TutorialManager>.instance.entityEnemy.animationController.PlayAnimWalk();
    }

    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
    }
}
