/*
 * Shows a centered message, hides the short package bar, cancels any item drop in the hand holder
 * and turns interaction on; the step completes once TutorialManager.entityToBeTamed reports
 * isTamed, and OnComplete turns interaction off. entityToBeTamed has to be set before
 * CheckComplete, as TutorialShowMount does.
 */
using UnityEngine;

public class TutorialTame : Tutorial
{
    UITutorialMessageEntry messageEntry;

    public TutorialTame(string description)
    {
        this.description = description;
    }

    public override bool CheckComplete()
    {
        return MonoInstance<TutorialManager>.instance.entityToBeTamed.isTamed;
    }

    public override void Enter()
    {
        this.messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);

        MonoInstance<GameSceneController>.instance.uiPlaying.HideShortPackage();
        MonoInstance<World>.instance.handHolder.CancelDropItem();

        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
    }

    public override void OnComplete()
    {
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
        this.messageEntry.ShowOver();
    }
}
