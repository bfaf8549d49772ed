/// <summary>
/// Tutorial step that asks the player to place a block of a given type. Enter shows a message at
/// the top, hides the short package, cancels any item being dropped and enables rotation, movement
/// and interaction. The step finishes when the TutorialManager's placed-block record contains a
/// block of the requested type. OnComplete closes the message and turns interaction off again.
/// </summary>
public class TutorialPlaceBlock : Tutorial {

    private BlockType blockType;
    private UITutorialMessageEntry messageEntry;

    public TutorialPlaceBlock(string description, BlockType type){
        this.description = description;
        this.blockType = type;
    }

    public override bool CheckComplete(){
        return MonoInstance<TutorialManager>.instance.CheckPlacedBlock(blockType);
    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
        MonoInstance<GameSceneController>.instance.uiPlaying.HideShortPackage();
        MonoInstance<World>.instance.handHolder.CancelDropItem();
        // The record is emptied first, so blocks placed before this step cannot finish it.
        MonoInstance<TutorialManager>.instance.ClearPlacedBlockList();
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
    }

    public override void OnComplete(){
        messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
    }

}
