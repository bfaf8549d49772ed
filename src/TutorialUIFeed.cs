/*
 * Lets the player feed in the mount tab, points the finger at the feed item while the finger is
 * hidden, and completes once the feed dialog object is active. OnComplete blocks feeding again and
 * hides the finger.
 */
using UnityEngine;

public class TutorialUIFeed : Tutorial
{
    UITutorialMessageEntry messageEntry;
    
    public TutorialUIFeed(string description)
    {
        this.description = description;
    }
    
    public override bool CheckComplete()
    {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.imgFeedItem.transform.position));
        }

        return MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.ojDialogFeedList.active;
    }
    
    public override void Enter()
    {
        this.messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);

        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.forbidFeed = false;
    }
    
    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.forbidFeed = true;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
        // Added in OnComplete, so 20 of item 284 go to the flower package each time the step
        // completes.
        MonoInstance<World>.instance.flowerPackage.AddItem(284, 20, -1);
    }
}
