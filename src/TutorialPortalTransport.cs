/*
 * A step that lifts the portal-enter image and its title by 24 depth and points the finger at the
 * image. It completes once the player comes close to the position passed to the constructor.
 */
using UnityEngine;

public class TutorialPortalTransport : Tutorial
{
    private UITutorialMessageEntry messageEntry;
    private Vector3 targetPosition;
    public TutorialPortalTransport(string description,Vector3 position)
    {
        this.targetPosition = position;
        this.description = description;
    }

    public override bool CheckComplete()
    {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPortal.imgPortalEnter.transform.position));
        }

        // sqrMagnitude < 5 means a distance under about 2.24 units. For example, a player 2 units
        // off on x and 1 off on z gives 4 + 1 = 5, which does not count as arrived.
        return (MonoInstance<World>.instance.player.pos - targetPosition).sqrMagnitude < 5.0f;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
        // Each +24 here is undone by a -24 in OnComplete, so the two pairs must change together.
        MonoInstance<GameSceneController>.instance.uiPortal.imgPortalEnter.depth += 24;
        MonoInstance<GameSceneController>.instance.uiPortal.imgPortalEnterTitle.depth += 24;
        MonoInstance<World>.instance.player.ResetOnPortalState();
    }

    public override void OnComplete()
    {
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPortal.imgPortalEnter.depth -= 24;
        MonoInstance<GameSceneController>.instance.uiPortal.imgPortalEnterTitle.depth -= 24;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
