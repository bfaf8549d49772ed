/*
 * A step in the chest UI. Enter masks the chest buttons and raises the chest package entry for
 * itemID. The step completes when the chest package's current selection is that same entry object,
 * so the match is by entry reference and not by item ID.
 */
using UnityEngine;

public class TutorialSelectItemInChest : Tutorial
{
    public int itemID;
    private UITutorialMessageEntry messageEntry;
    private NewUIItemPackageEntry itemEntry;
    public TutorialSelectItemInChest(string description, int itemID)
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

        int selectedIndex = MonoInstance<GameSceneController>.instance.uiChest.uiChestPackage.currentSelect;
        // Checks selectedIndex >= 0 before indexing, so an empty selection never reads the array.
        return selectedIndex >= 0 && MonoInstance<GameSceneController>.instance.uiChest.uiChestPackage.itemEntrys[selectedIndex] == itemEntry;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        MonoInstance<GameSceneController>.instance.uiChest.buttonMask.active = true;
        // The entry is looked up once at entry, and CheckComplete compares the selection against
        // this stored reference.
        itemEntry = MonoInstance<GameSceneController>.instance.uiChest.uiChestPackage.GetItemEntry(itemID);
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
