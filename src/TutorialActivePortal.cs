/*
 * Tutorial step asking the player to activate the portal. Enter shows a top message and raises the
 * portal state image's depth by 24; OnComplete lowers it by the same 24 and hides the finger.
 * CheckComplete re-shows the press finger on that image whenever it is hidden, mapped into the
 * tutorial panel's local space. The step completes once the portal UI reports it is activated.
 */
using UnityEngine;

public class TutorialActivePortal : Tutorial {

    UITutorialMessageEntry messageEntry;

    public TutorialActivePortal(string description) {
        this.description = description;
    }

    public override bool CheckComplete() {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active) {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(
                MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPortal.imgPortalState.transform.position));
        }

        return MonoInstance<GameSceneController>.instance.uiPortal.IsActived();
    }

    public override void Enter() {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
        MonoInstance<GameSceneController>.instance.uiPortal.imgPortalState.depth += 24;
    }

    public override void OnComplete() {
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPortal.imgPortalState.depth -= 24;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
