/*
 * Shows a centered message, gives one wood sword and refreshes the panel, then completes on a tap
 * or left click at least one second after Enter; OnComplete closes the message.
 */
using UnityEngine;

public class TutorialWooden : Tutorial
{
    const float DURATION_TIME = 1f;

    UITutorialMessageEntry messageEntry;
    float startTime;

    public TutorialWooden()
    {
    }

    public override bool CheckComplete()
    {
        if (MonoInstance<TimeManager>.instance.time - startTime < DURATION_TIME)
            return false;

        if (Input.touchCount <= 0 && !Input.GetMouseButtonDown(0))
            return false;

        return true;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
        startTime = MonoInstance<TimeManager>.instance.time;

        MonoInstance<World>.instance.itemPackage.AddItem(Item.woodSword.id, 1, -1);
        MonoInstance<GameSceneController>.instance.uiPlaying.RefreshPanel();
    }

    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
    }
}
