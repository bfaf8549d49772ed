/*
 * Points the player at the health meter. Enter shows a small centered message, fully restores the
 * player through OnRecoveryAll, turns on the button mask, raises the three health images by 24
 * depth and places the up arrow over the health container. OnComplete closes the message, lowers
 * the same three images by 24 and hides the mask and arrow. The step completes on a tap or left
 * click at least one second after Enter. Keep the +24 and -24 paired, or the images keep a shifted
 * depth after the step.
 */
using UnityEngine;

public class TutorialShowHealth : Tutorial
{
    const float DURATION_TIME = 1f;
    
    UITutorialMessageEntry messageEntry;
    float startTime;

    public TutorialShowHealth()
    {
        this.description = GlobalStringManager.dict["tutorial_show_health"];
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
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        startTime = MonoInstance<TimeManager>.instance.time;

        MonoInstance<World>.instance.player.OnRecoveryAll();
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgHealth.depth += 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgHealthBack.depth += 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgHealthContainer.depth += 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.ShowHealth();
        MonoInstance<GameSceneController>.instance.uiPlaying.RefreshPanel();
        MonoInstance<TutorialManager>.instance.arrowUp.enabled = true;
        // The container's world position is converted into tutorial-panel local space, so the
        // arrow sits over it although the two have different parents.
        MonoInstance<TutorialManager>.instance.arrowUp.transform.localPosition = MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPlaying.imgHealthContainer.transform.position);
    }
    
    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
        // Reverses each UI change from Enter; the recovery done in Enter stays.
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgHealth.depth -= 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgHealthBack.depth -= 24;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgHealthContainer.depth -= 24;
        MonoInstance<TutorialManager>.instance.arrowUp.enabled = false;
    }
}
