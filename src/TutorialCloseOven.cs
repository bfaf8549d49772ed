/*
 * Tutorial step asking the player to close the converter. Enter shows a small centred message with
 * the given description and raises the converter close button's depth by 24; OnComplete takes the
 * same 24 back and hides the finger. CheckComplete points the finger at that button and completes
 * once the playing panel is active.
 */
using UnityEngine;

public class TutorialCloseOven : Tutorial {

    UITutorialMessageEntry messageEntry;

    public TutorialCloseOven(string description) {
        this.description = description;
    }

    public override bool CheckComplete() {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active) {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(
                MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiConverter.imgClose.transform.position));
        }

        return MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active;
    }

    public override void Enter() {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        MonoInstance<GameSceneController>.instance.uiConverter.imgClose.depth += 24;
    }

    public override void OnComplete() {
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiConverter.imgClose.depth -= 24;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
