/*
 * A step that shows a message, points the finger at the first converter queue entry, and completes
 * once the world item package holds at least the given amount of the given item ID. The count
 * includes items already held, so a package that already has enough ends the step on the first
 * check.
 */
using UnityEngine;

public class TutorialSelectConverterProduct : Tutorial
{
    private int itemCount;
    private int itemID;
    private UITutorialMessageEntry messageEntry;
    public TutorialSelectConverterProduct(string description, int itemID, int amount)
    {
        this.description = description;
        this.itemID = itemID;
        this.itemCount = amount;
    }

    public override bool CheckComplete()
    {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
			// Index 0 of uiQueueEntrys is read on every check while the finger is hidden, so the
			// queue must have at least one entry.
			MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiConverter.uiQueueEntrys[0].transform.position));
        }
        return MonoInstance<World>.instance.itemPackage.GetItemCount(itemID) >= itemCount;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
	}

    public override void OnComplete()
    {
        messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.HidePressFinger();
	}
}
