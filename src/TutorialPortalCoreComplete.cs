/// <summary>
/// Tutorial step that asks the player to place one PortalBase block on a single hint position.
/// Enter puts a HintPortalBase block there and allows movement and interaction, but not digging.
/// Placement code is expected to call CheckBuildingComplete when a block is placed and
/// CheckAndRevert when one is removed. CheckComplete returns the cached isCompleted. OnComplete
/// locks every input flag and closes the message.
/// </summary>
public class TutorialPortalCoreComplete : Tutorial {

    private Vector3i hintPosition;
    private bool isCompleted;
    private UITutorialMessageEntry messageEntry;

    public TutorialPortalCoreComplete(Vector3i position){
        hintPosition = position;
        description = GlobalStringManager.dict["tutorial_portal_core_complete"];
    }

    /// <summary>
    /// Whatever position is passed in, this puts the HintPortalBase block back at the single hint
    /// position.
    /// </summary>
    public void CheckAndRevert(Vector3i position){
        Map map = MonoInstance<World>.instance.map;
        map.SetBlockType(hintPosition.x, hintPosition.y, hintPosition.z, BlockType.HintPortalBase);
        map.MarkBlockUpdate(hintPosition.x, hintPosition.y, hintPosition.z);
    }

    /// <summary>
    /// A block of another type returns false with no message. A PortalBase block in the wrong place
    /// shows the wrong-place error and returns false. Only a PortalBase block exactly at
    /// hintPosition marks the step complete.
    /// </summary>
    public bool CheckBuildingComplete(BlockType blockType, Vector3i position){

        if(blockType != BlockType.PortalBase){
            return false;
        }

        if(position != hintPosition){
            MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_wrong_place"]);
            return false;
        }

        isCompleted = true;
        return true;

    }

    public override bool CheckComplete(){
        return isCompleted;
    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Top);
        MonoInstance<GameSceneController>.instance.uiPlaying.HideShortPackage();
        MonoInstance<World>.instance.handHolder.CancelDropItem();

        FillWithShadowBlock();

        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;

        // Reset after the hint block is placed, so each time the step is entered it starts
        // incomplete.
        isCompleted = false;

    }

    private void FillWithShadowBlock(){

        Map map = MonoInstance<World>.instance.map;
        map.SetBlockType(hintPosition.x, hintPosition.y, hintPosition.z, BlockType.HintPortalBase);
        map.MarkBlockUpdate(hintPosition.x, hintPosition.y, hintPosition.z);

    }

    public override void OnComplete(){

        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;
        messageEntry.ShowOver();

    }

}
