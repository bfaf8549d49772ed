/*
 * A step that raises the crafting-tab entry for a craft ID, points the finger at it, and completes
 * when TutorialManager.CheckCompound reports that craft. If the tab has no entry for the ID, there
 * is no finger and no depth change, but completion still follows CheckCompound.
 */
using UnityEngine;

public class TutorialSelectCraft : Tutorial
{
    public int craftID;
    private UITutorialMessageEntry messageEntry;
    private NewUIItemCraftEntry craftEntry;
    public TutorialSelectCraft(string description, int craftID)
    {
        this.description = description;
        this.craftID = craftID;
    }

    public override bool CheckComplete()
    {
        // The null check covers a craft ID that has no entry in the crafting tab.
        if(craftEntry != null && !MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(craftEntry.transform.position));
        }
        return MonoInstance<TutorialManager>.instance.CheckCompound(craftID);
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        craftEntry = MonoInstance<GameSceneController>.instance.uiPackage.uiTabCrafting.GetCraftEntry(craftID);
        if (craftEntry != null)
        {
            craftEntry.SetDepthUp();
        }
    }

    public override void OnComplete()
    {
        messageEntry.ShowOver();
        if (craftEntry != null)
        {
            craftEntry.ResetDepth();
        }
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
