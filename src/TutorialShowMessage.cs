/*
 * Shows caller-supplied text and completes on a tap or left click at least one second after Enter;
 * OnComplete closes the message. The size and position are chosen by the constructor.
 */
using UnityEngine;

public class TutorialShowMessage : Tutorial
{
    const float DURATION_TIME = 1f;
    
    UITutorialMessageEntry messageEntry;
    UIMessage.MessageSize size;
    UIMessage.MessagePosition position;
    float startTime;
    
    public TutorialShowMessage(string description)
    {
        this.description = description;
        // The one-argument constructor falls back to a medium message at the top.
        this.size = UIMessage.MessageSize.Medium;
        this.position = UIMessage.MessagePosition.Top;
    }

    public TutorialShowMessage(string description, UIMessage.MessageSize size, UIMessage.MessagePosition position)
    {
        this.description = description;
        this.size = size;
        this.position = position;
    }

    public override bool CheckComplete()
    {
        // startTime comes from Enter, so the one-second window is counted from when the message
        // appears.
        if (MonoInstance<TimeManager>.instance.time - startTime < DURATION_TIME)
            return false;

        if (Input.touchCount <= 0 && !Input.GetMouseButtonDown(0))
            return false;

        return true;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, this.size, this.position);
        startTime = MonoInstance<TimeManager>.instance.time;
    }
    
    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
    }
}
