/*
 * A step that highlights slot 0 of the short package and completes once entry 0 of the world item
 * package has the given item ID.
 */
using UnityEngine;

public class TutorialSelectItemInShortPackage : Tutorial
{
    public int itemID;
    private UITutorialMessageEntry messageEntry;
    private NewUIItemPackageEntry itemEntry;
    public TutorialSelectItemInShortPackage(string description, int itemID)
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

        // Reads itemEntrys[0] directly, so the world package needs at least one entry. If the item
        // is already first, the step ends on the first check.
        return MonoInstance<World>.instance.itemPackage.itemEntrys[0].id == itemID;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.ShowShortPackage();
        MonoInstance<GameSceneController>.instance.uiPlaying.imgPackage.gameObject.active = false;
        // Slot 0 on the UI side pairs with entry 0, which CheckComplete reads.
        itemEntry = MonoInstance<GameSceneController>.instance.newUITabItems.shortPackageItems[0];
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
