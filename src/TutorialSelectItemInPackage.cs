/*
 * A step that opens the short package under a button mask and raises the item-tab entry at slot 6.
 * Its completion result is whatever uiPlaying.GetItemEntry(itemID) returns.
 */
using UnityEngine;

public class TutorialSelectItemInPackage : Tutorial
{
    public int itemID;
    private UITutorialMessageEntry messageEntry;
    private NewUIItemPackageEntry itemEntry;
    private NewUIItemPackageEntry itemEntry2;
    public TutorialSelectItemInPackage(string description, int itemID)
    {
        this.description = description;
        this.itemID = itemID;
    }

    public override bool CheckComplete()
    {
        if (itemEntry != null && !MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(itemEntry.transform.position));
        }

        // Tests only what GetItemEntry returns for itemID; no selection or user action is checked.
        return MonoInstance<GameSceneController>.instance.uiPlaying.GetItemEntry(itemID);
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        NewUIPlaying playingPannel = MonoInstance<GameSceneController>.instance.uiPlaying;
        playingPannel.buttonMask.active = true;
        playingPannel.ShowShortPackage();
        playingPannel.imgPackage.gameObject.active = false;
        // The highlighted entry is chosen by the fixed slot 6 and not by itemID, so the finger
        // goes to that slot.
        itemEntry = MonoInstance<GameSceneController>.instance.newUITabItems.itemEntrys[6];
        if (itemEntry != null)
        {
            itemEntry.SetDepthUp();
        }
    }

    public override void OnComplete()
    {
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
        if (itemEntry != null)
        {
            itemEntry.ResetDepth();
        }
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
