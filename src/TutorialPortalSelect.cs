/*
 * A step that raises the first entry of the portal UI above the tutorial overlay and points the
 * finger at it. It completes once the portal panel reports index 0 as selected.
 */
using UnityEngine;

public class TutorialPortalSelect : Tutorial
{
    private UITutorialMessageEntry messageEntry;
	private UIPortalEntry portalEntry;
    public TutorialPortalSelect(string description)
    {
        this.description = description;
    }

    /// <summary>
    /// Shows the finger again whenever it is hidden, converting the entry's world position into the
    /// tutorial panel's local space. portalEntry must already be set by Enter.
    /// </summary>
    public override bool CheckComplete()
    {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(portalEntry.transform.position));
        }

        return MonoInstance<GameSceneController>.instance.uiPortal.CurrentSelected() == 0;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);

		portalEntry = MonoInstance<GameSceneController>.instance.uiPortal.GetFirstPortalEntry();
		// The depth change shows only after the panel rebuilds its draw calls, which is why
		// OnComplete rebuilds again after ResetDepth.
		portalEntry.SetDepthUp();
        MonoInstance<GameSceneController>.instance.uiPortal.uiPanel.RebuildAllDrawCalls();
    }

    public override void OnComplete()
    {
        messageEntry.ShowOver();
		portalEntry.ResetDepth();
		MonoInstance<GameSceneController>.instance.uiPortal.uiPanel.RebuildAllDrawCalls();
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
