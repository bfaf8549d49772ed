/*
 * Asks the player to move items from a chest into the package. Enter picks an empty entry in the
 * chest's player-package view and raises its depth; CheckComplete points the finger at that entry
 * while the finger is hidden and finishes when the package holds at least amount of itemID. With
 * no empty entry, no finger is shown and only the count decides. OnComplete closes the message,
 * restores the entry's depth and hides the finger.
 */
using UnityEngine;

public class TutorialSwapItemToPackage : Tutorial
{
    UITutorialMessageEntry messageEntry;
    int itemID;
    int itemCount;
    NewUIItemPackageEntry itemEntry;

    public TutorialSwapItemToPackage(string description, int itemID, int amount)
    {
        this.description = description;
        this.itemID = itemID;
        this.itemCount = amount;
    }

    public override bool CheckComplete()
    {
        if (itemEntry != null && !MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(itemEntry.transform.position));
        }

        // The whole package is counted, so items already held count toward amount, e.g. 3 held
        // with amount 3 completes on the first check.
        return MonoInstance<World>.instance.itemPackage.GetItemCount(itemID) >= itemCount;
    }
    
    public override void Enter()
    {
        this.messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);

        itemEntry = MonoInstance<GameSceneController>.instance.uiChest.uiChestPlayerPackage.GetEmptyEntry();
        if (itemEntry != null)
        {
            itemEntry.SetDepthUp();
        }
    }
    
    public override void OnComplete()
    {
        this.messageEntry.ShowOver();

        if (itemEntry != null)
        {
            itemEntry.ResetDepth();
        }

        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
