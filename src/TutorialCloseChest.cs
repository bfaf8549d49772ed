/*
 * Tutorial step asking the player to close the chest. Enter shows a small centred message and
 * raises the chest close button's depth by 24; OnComplete lowers it again and hides the finger.
 * CheckComplete keeps the press finger on that button and completes once the playing panel's
 * GameObject is active again.
 */
using UnityEngine;

public class TutorialCloseChest : Tutorial {

    UITutorialMessageEntry messageEntry;

    public TutorialCloseChest() {
        this.description = GlobalStringManager.dict["tutorial_close_chest"];
    }

    public override bool CheckComplete() {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active) {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(
                MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiChest.imgClose.transform.position));
        }

        return MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active;
    }

    public override void Enter() {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        MonoInstance<GameSceneController>.instance.uiChest.imgClose.depth += 24;
    }

    public override void OnComplete() {
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiChest.imgClose.depth -= 24;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
