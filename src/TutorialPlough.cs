/// <summary>
/// Tutorial step that asks the player to plough. Enter shows a small message at the top, hides the
/// short package and cancels any item being dropped. It then resets the manager's ploughed flag and
/// allows moving, rotating and interacting, but not digging. The step finishes once IsPloughed
/// turns true, and OnComplete turns interaction off again.
/// </summary>
public class TutorialPlough : Tutorial {

    private UITutorialMessageEntry messageEntry;

    public TutorialPlough(string description){
        this.description = description;
    }

    public override bool CheckComplete(){
        return MonoInstance<TutorialManager>.instance.IsPloughed;
    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Top);
        MonoInstance<GameSceneController>.instance.uiPlaying.HideShortPackage();
        MonoInstance<World>.instance.handHolder.CancelDropItem();
        // Without this reset, ploughing done earlier would finish the step the moment it starts.
        MonoInstance<TutorialManager>.instance.IsPloughed = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
        // Digging is turned off so that interacting only ploughs and does not dig out the block.
        MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;
    }

    public override void OnComplete(){
        messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
    }

}
