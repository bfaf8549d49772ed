/*
 * Shows a centered message, raises the three favor backgrounds and the favorability widget in the
 * mount tab by 21 depth, and points the right arrow at the middle background. The step completes
 * on a tap or left click at least one second after Enter; OnComplete closes the message and hides
 * the arrow.
 */
using UnityEngine;

public class TutorialSummoningFavor : Tutorial
{
    const float DURATION_TIME = 1f;

    UITutorialMessageEntry messageEntry;
    float startTime;
    
    public TutorialSummoningFavor(string description)
    {
        this.description = description;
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

        // OnComplete leaves these four depths as they are; only the arrow is turned off there.
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.imgFavorBack0.depth += 21;
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.imgFavorBack1.depth += 21;
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.imgFavorBack2.depth += 21;
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.uiSummoningFavorability.depth += 21;
        MonoInstance<TutorialManager>.instance.arrowRight.enabled = true;
        // The middle background's world position is converted into tutorial-panel space so the
        // arrow lines up with it.
        MonoInstance<TutorialManager>.instance.arrowRight.transform.localPosition = MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.imgFavorBack1.transform.position);
    }
    
    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.arrowRight.enabled = false;
    }
}
