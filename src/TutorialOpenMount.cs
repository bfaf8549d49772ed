/// <summary>
/// Tutorial step that asks the player to open the mount tab in the package. Enter shows a small
/// message, turns on the button mask, raises the mount button and its title by 25 depth, and
/// prepares a tameable entity. CheckComplete keeps the press finger over the mount button and
/// finishes when the mount tab is active. OnComplete hides the finger, blocks feeding on the mount
/// tab and lowers the two depths by the same 25.
/// </summary>
public class TutorialOpenMount : Tutorial {

    #region Member
    private int index;
    private UITutorialMessageEntry messageEntry;
    #endregion

    public TutorialOpenMount(string description, int index){
        this.description = description;
        // Index into tamedEntityManager.entitiesCanBeTamed, naming the entity that Enter prepares.
        this.index = index;
    }

    public override bool CheckComplete(){
        if(!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active){
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPackage.imgMount.transform.position));
        }
        return MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.gameObject.active;
    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);

        MonoInstance<GameSceneController>.instance.uiPackage.buttonMask.active = true;
        MonoInstance<GameSceneController>.instance.uiPackage.imgMount.depth += 25;
        MonoInstance<GameSceneController>.instance.uiPackage.imgMountTitle.depth += 25;
        MonoInstance<GameSceneController>.instance.uiPackage.uiPanelPackage.RebuildAllDrawCalls();

        // The entity's favorability is set one below its summoningSucceedFavorability. For
        // example, a threshold of 10 leaves it at 9.
        MonoInstance<World>.instance.tamedEntityManager.entitiesCanBeTamed[index].summoningFavorability = MonoInstance<World>.instance.tamedEntityManager.entitiesCanBeTamed[index].summoningSucceedFavorability - 1;
        MonoInstance<World>.instance.tamedEntityManager.UnlockTamedEntity(7);

    }

    public override void OnComplete(){
        messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.HidePressFinger();
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.forbidFeed = true;
        // These must mirror the += 25 in Enter so the button and its title return to their earlier
        // depths.
        MonoInstance<GameSceneController>.instance.uiPackage.imgMount.depth -= 25;
        MonoInstance<GameSceneController>.instance.uiPackage.imgMountTitle.depth -= 25;
    }

}
