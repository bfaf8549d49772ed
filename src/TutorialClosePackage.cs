/*
 * Tutorial step asking the player to close the package, with the message size taken from the
 * constructor (Small by default). Enter raises the package close button's depth by 24, and
 * OnComplete lowers it by the same amount and hides the finger. CheckComplete keeps the press
 * finger on that button and completes once the playing panel's GameObject is active again.
 */
using UnityEngine;

public class TutorialClosePackage : Tutorial {
    UIMessage.MessageSize size;
    UITutorialMessageEntry messageEntry;

    public TutorialClosePackage(string description, UIMessage.MessageSize size = UIMessage.MessageSize.Small) {
        this.description = description;
        this.size = size;
    }

    public override bool CheckComplete() {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active) {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(
                MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPackage.imgClose.transform.position));
        }

        return MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active;
    }

    public override void Enter() {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, size, UIMessage.MessagePosition.Center);
        MonoInstance<GameSceneController>.instance.uiPackage.imgClose.depth += 24;
    }

    public override void OnComplete() {
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPackage.imgClose.depth -= 24;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
