/// <summary>
/// Tutorial step that asks the player to switch the portal screen to its dungeon tab. Enter shows a
/// medium centred message and raises the dungeon tab and its title by 24 depth. Each time
/// CheckComplete runs, it shows the press finger over the tab if the finger is hidden. The step
/// finishes when the current portal type is Dungeon.
/// </summary>
public class TutorialOpenDungeon : Tutorial {

    private UITutorialMessageEntry messageEntry;

    public TutorialOpenDungeon(string description){
        this.description = description;
    }

    public override bool CheckComplete(){

        if(!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active){
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPortal.imgTabDungeon.transform.position));
        }

        return MonoInstance<GameSceneController>.instance.uiPortal.GetCurrentPortalType() == PortalType.Dungeon;

    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
        // This is a relative change, and OnComplete lowers it by the same 24. Both figures have to
        // stay equal, or the depth drifts each time the step runs.
        MonoInstance<GameSceneController>.instance.uiPortal.imgTabDungeon.depth += 24;
        MonoInstance<GameSceneController>.instance.uiPortal.imgDungeonTitle.depth += 24;

    }

    public override void OnComplete(){
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPortal.imgTabDungeon.depth -= 24;
        MonoInstance<GameSceneController>.instance.uiPortal.imgDungeonTitle.depth -= 24;
        // The lowered depths only take effect in drawing order after the portal list's panel
        // rebuilds its draw calls.
        MonoInstance<GameSceneController>.instance.uiPortal.portalList.GetComponent<UIPanel>().RebuildAllDrawCalls();
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }

}
