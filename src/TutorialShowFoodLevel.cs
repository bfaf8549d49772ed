/*
 * Points the player at the food meter. Enter shows a centered message, sets the stored hunger and
 * the displayed food level to 8, turns on the button mask, raises the three food images by 24
 * depth and places the up arrow over the food container. OnComplete closes the message, lowers the
 * same three images by 24 and hides the mask and arrow. The step completes on a tap or left click
 * at least one second after Enter. The +24 in Enter and the -24 in OnComplete must stay paired, or
 * the images keep a shifted depth after the step.
 */
using UnityEngine;

public class TutorialShowFoodLevel : Tutorial
{
    const float DURATION_TIME = 1f;

    UITutorialMessageEntry messageEntry;
    float startTime;

    public TutorialShowFoodLevel()
    {
        this.description = GlobalStringManager.dict["tutorial_show_foodlevel"];
    }

    public override bool CheckComplete()
    {
        if (MonoInstance<TimeManager>.instance.time - startTime < DURATION_TIME)
            return false;

        if (Input.touchCount <= 0 && !Input.GetMouseButtonDown(0))
            return false;

        return true;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
        startTime = MonoInstance<TimeManager>.instance.time;

        // Hunger controller and status display both get 8, so the stored value and the meter
        // agree.
        MonoInstance<World>.instance.player.hungerController.Reset(8, 0f, 0f);
        MonoInstance<World>.instance.player.uiPlayerStatus.SetFoodLevel(8);
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgFood.depth += 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgFoodBack.depth += 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgFoodContainer.depth += 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.ShowFood();
        MonoInstance<GameSceneController>.instance.uiPlaying.RefreshPanel();
        MonoInstance<TutorialManager>.instance.arrowUp.enabled = true;
        // The food container's world position is turned into the tutorial panel's local space with
        // InverseTransformPoint, so the arrow lines up with the container even though the two have
        // different parents.
        MonoInstance<TutorialManager>.instance.arrowUp.transform.localPosition = MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPlaying.imgFoodContainer.transform.position);
    }

    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
        // Reverses each UI change from Enter; the hunger level stays at 8.
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgFood.depth -= 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgFoodBack.depth -= 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgFoodContainer.depth -= 24;
        MonoInstance<TutorialManager>.instance.arrowUp.enabled = false;
    }
}
