/// <summary>
/// Tutorial step that leads the player from the open package screen to its crafting tab. Enter
/// shows a small centred message, turns on the package button mask, saves the depths of the
/// crafting button and its title, and raises them to 21 and 23 so they draw above the mask.
/// CheckComplete puts the press finger over the crafting button whenever the finger is hidden, and
/// it finishes once the crafting tab is active. OnComplete puts the saved depths back and hides the
/// finger.
/// </summary>
public class TutorialOpenCraft : Tutorial {

    private UITutorialMessageEntry messageEntry;
    private int originCraftBtDepth;
    private int originCraftTitleDepth;

    public TutorialOpenCraft(){
        this.description = GlobalStringManager.dict["tutorial_open_craft"];
    }

    public override bool CheckComplete(){

        if(!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active){
            // The button's world position is turned into the tutorial panel's local space so the
            // finger sits over the button.
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPackage.imgCrafting.transform.position));
        }
        return MonoInstance<GameSceneController>.instance.uiPackage.uiTabCrafting.gameObject.active;
    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);

        MonoInstance<GameSceneController>.instance.uiPackage.buttonMask.active = true;
        originCraftBtDepth = MonoInstance<GameSceneController>.instance.uiPackage.imgCrafting.depth;
        originCraftTitleDepth = MonoInstance<GameSceneController>.instance.uiPackage.imgCraftingTitle.depth;
        MonoInstance<GameSceneController>.instance.uiPackage.imgCrafting.depth = 21;
        MonoInstance<GameSceneController>.instance.uiPackage.imgCraftingTitle.depth = 23;
        // New depths only change the drawing order after the panel's draw calls are rebuilt.
        MonoInstance<GameSceneController>.instance.uiPackage.uiPanelPackage.RebuildAllDrawCalls();

    }

    public override void OnComplete(){
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPackage.imgCrafting.depth = originCraftBtDepth;
        MonoInstance<GameSceneController>.instance.uiPackage.imgCraftingTitle.depth = originCraftTitleDepth;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }

}
