/*
 * A step that has the player hold a given item. Enter masks the playing buttons, opens the short
 * package, hides the package image and raises the item's entry. The step completes when the hand
 * holder's current item ID equals itemID. OnComplete hides the hand object, removes the button
 * mask, resets the depth, hides the finger and shows the joystick.
 */
using UnityEngine;

public class TutorialSelectItem : Tutorial
{
    public int itemID;
    private UITutorialMessageEntry messageEntry;
    private NewUIItemPackageEntry itemEntry;
    public TutorialSelectItem(string description, int itemID)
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

        // Compares against whatever is held, so if the item is already in hand the step ends on
        // the first check.
        return MonoInstance<World>.instance.handHolder.currentHoldItemId == itemID;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.ShowShortPackage();
        MonoInstance<GameSceneController>.instance.uiPlaying.imgPackage.gameObject.active = false;
        itemEntry = MonoInstance<GameSceneController>.instance.uiPlaying.GetItemEntry(itemID);
        if (itemEntry != null)
        {
            itemEntry.SetDepthUp();
        }
    }

    public override void OnComplete()
    {
        // Uses the static HandHolder._instance here, while CheckComplete reads World.handHolder.
        HandHolder._instance.ojHand.SetActive(false);
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
        if (itemEntry != null)
        {
            itemEntry.ResetDepth();
        }
        MonoInstance<TutorialManager>.instance.HidePressFinger();
        MonoInstance<GameSceneController>.instance.uiPlaying.joyStick.Show();
    }
}
