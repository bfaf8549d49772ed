/*
 * A step for feeding a mount. Enter clears the manager's IsFeedOK flag, disables the feed item
 * list and looks up the feed entry. The step completes once something sets IsFeedOK back to true.
 * OnComplete hides the feed dialog but does not enable feedItemList again.
 */
using UnityEngine;

public class TutorialSelectFeed : Tutorial
{
    public int feedID;
    private UITutorialMessageEntry messageEntry;
    private NewUIItemPackageEntry feedEntry;
    public TutorialSelectFeed(string description, int feedID)
    {
        this.description = description;
        this.feedID = feedID;
    }

    public override bool CheckComplete()
    {
        if(feedEntry != null && !MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(feedEntry.transform.position));
        }
        return MonoInstance<TutorialManager>.instance.IsFeedOK;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Top);
        feedEntry = MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.GetFeedEntry(feedID);
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.feedItemList.enabled = false;
        // Reset on entry so that a true value left over from an earlier step can't end this one at
        // once.
        MonoInstance<TutorialManager>.instance.IsFeedOK = false;
    }

    public override void OnComplete()
    {
        messageEntry.ShowOver();
		MonoInstance<TutorialManager>.instance.HidePressFinger();
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.HideDialogFeed();
	}
}
