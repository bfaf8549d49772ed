/*
 * A step that lifts the summon background and the selected-mount flag by 21 depth, points the
 * finger at the flag, and completes when the tamed entity manager's selectedEntity equals the
 * given index.
 */
using UnityEngine;

public class TutorialSelectSummoning : Tutorial
{
    int index;    
    private UITutorialMessageEntry messageEntry;
    public TutorialSelectSummoning(string description, int index)
    {
        this.description = description;
        this.index = index;
    }

    public override bool CheckComplete()
    {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.selectedMountFlag.transform.position));
        }
        // selectedEntity is compared to index directly, so a selection made before Enter already
        // satisfies it.
        return MonoInstance<World>.instance.tamedEntityManager.selectedEntity == index;
    }

    public override void Enter()
    {        
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);

        // The +21 here is matched by a -21 in OnComplete; changing one without the other leaves
        // these widgets at the wrong depth.
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.imgSummonBack.depth += 21;
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.selectedMountFlag.depth += 21;
    }

    public override void OnComplete()
    {
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.imgSummonBack.depth -= 21;
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.selectedMountFlag.depth -= 21;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
