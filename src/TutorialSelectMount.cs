/*
 * A message-only step that completes when the mount tab's selectedPage equals the index passed in.
 * It never shows the finger, though OnComplete still calls HidePressFinger.
 */
using UnityEngine;

public class TutorialSelectMount : Tutorial
{
    private UISprite imgBtTarget = null;
    private UISprite imgIcon = null;
    private int index;
    private UITutorialMessageEntry messageEntry;
    public TutorialSelectMount(string description, int index)
    {
        this.description = description;
        this.index = index;
    }

    public override bool CheckComplete()
    {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
        }
        // selectedPage is compared to index exactly, so a page already selected before Enter ends
        // the step on the first check.
        return MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.selectedPage == index;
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
