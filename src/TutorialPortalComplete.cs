/*
 * Tutorial step that asks the player to build portal blocks on a set of hint positions. Enter
 * fills each hint position with a HintPortal block and opens up movement and interaction, but not
 * digging. Placement code is expected to call CheckBuildingComplete when a block is placed and
 * CheckAndRevert when one is removed. These calls keep portalCompleteList, a list of flags
 * parallel to the hint positions, up to date. CheckComplete returns the cached isCompleted, which
 * is true only when every flag is set.
 */
using System.Collections.Generic;

public class TutorialPortalComplete : Tutorial {

    private bool isCompleted;
    private UITutorialMessageEntry messageEntry;
    private List<bool> portalCompleteList;
    private List<Vector3i> portalHintList;

    public TutorialPortalComplete(List<Vector3i> portalList){
        description = GlobalStringManager.dict["tutorial_portal_complete"];
        portalHintList = portalList;
        portalCompleteList = new List<bool>();
        // There is one flag per hint position, and they start false, so the two lists share their
        // indexes.
        for(int i = 0; i < portalList.Count; i++){
            portalCompleteList.Add(false);
        }
    }

    /// <summary>
    /// Any hint entry that equals the position gets its HintPortal block back and its flag cleared.
    /// Positions that are not hints are left alone.
    /// </summary>
    public void CheckAndRevert(Vector3i position){

        Map map = MonoInstance<World>.instance.map;

        for(int i = 0; i < portalHintList.Count; i++){
            if(portalHintList[i] == position){
                map.SetBlockType(portalHintList[i].x, portalHintList[i].y, portalHintList[i].z, BlockType.HintPortal);
                map.MarkBlockUpdate(portalHintList[i].x, portalHintList[i].y, portalHintList[i].z);
                portalCompleteList[i] = false;
            }
        }
    }

    /// <summary>
    /// Returns true when a Portal block lands on a hint position. A block of any other type returns
    /// false with no message, and a portal placed anywhere else shows the wrong-place error.
    /// </summary>
    public bool CheckBuildingComplete(BlockType blockType, Vector3i position){

        if(blockType != BlockType.Portal){
            return false;
        }

        bool result = false;
        // isCompleted is assumed true and is cleared if any flag is still false. For example, with
        // three hints at [true, false, false], placing on the second one gives [true, true,
        // false], so this returns true but isCompleted stays false.
        isCompleted = true;

        for(int i = 0; i < portalHintList.Count; i++){
            if(portalHintList[i] == position){
                portalCompleteList[i] = true;
                result = true;
            }

            if(portalCompleteList[i] == false){
                isCompleted = false;
            }
        }

        if(!result){
            MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_wrong_place"]);
        }

        return result;

    }

    public override bool CheckComplete(){
        return isCompleted;
    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
        MonoInstance<GameSceneController>.instance.uiPlaying.HideShortPackage();
        MonoInstance<World>.instance.handHolder.CancelDropItem();

        FillWithShadowBlock();

        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;

        // Cleared after the hint blocks are filled, so a completion from an earlier run does not
        // carry over.
        isCompleted = false;

    }

    private void FillWithShadowBlock(){

        Map map = MonoInstance<World>.instance.map;

        for(int i = 0; i < portalHintList.Count; i++){
            map.SetBlockType(portalHintList[i].x, portalHintList[i].y, portalHintList[i].z, BlockType.HintPortal);
            map.MarkBlockUpdate(portalHintList[i].x, portalHintList[i].y, portalHintList[i].z);
        }

    }

    /// <summary>
    /// Every input flag is locked again before the message closes.
    /// </summary>
    public override void OnComplete(){

        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;
        messageEntry.ShowOver();

    }

}
