/// <summary>
/// Makes the player mount the creature being tamed. Enter shows the step's message, hides the short
/// package, cancels any item drop and allows interaction. The step ends when TutorialManager's
/// entityToBeTamed reports isRiding; OnComplete then turns interaction off, closes the message and
/// resumes that entity's action.
/// </summary>
public class TutorialMount : Tutorial
{
    private UITutorialMessageEntry messageEntry;

    public TutorialMount(string description)
    {
        this.description = description;
    }

    public override bool CheckComplete()
    {
        return MonoInstance<TutorialManager>.instance.entityToBeTamed.isRiding;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description,
                                                                                        UIMessage.MessageSize.Medium,
                                                                                        UIMessage.MessagePosition.Center);
        MonoInstance<GameSceneController>.instance.uiPlaying.HideShortPackage();
        MonoInstance<World>.instance.handHolder.CancelDropItem();
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
    }

    public override void OnComplete()
    {
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
        messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.entityToBeTamed.ResumeAction();
    }
}
