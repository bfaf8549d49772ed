/*
 * Works like the crafting-tab step but looks the craft entry up in the converter UI. The entry is
 * raised and pointed at, and the step completes when TutorialManager.CheckCompound reports the
 * craft ID.
 */
using UnityEngine;

public class TutorialSelectInOven : Tutorial
{
    public int craftID;
    private UITutorialMessageEntry messageEntry;
    private NewUIItemCraftEntry craftEntry;
    public TutorialSelectInOven(string description, int craftID)
    {
        this.description = description;
        this.craftID = craftID;
    }

    public override bool CheckComplete()
    {
        if (craftEntry != null && !MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(craftEntry.transform.position));
        }
        return MonoInstance<TutorialManager>.instance.CheckCompound(craftID);
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        // A null entry skips the depth change here and in OnComplete, and the finger is never
        // shown.
        craftEntry = MonoInstance<GameSceneController>.instance.uiConverter.GetCraftEntry(craftID);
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
