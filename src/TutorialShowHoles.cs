/*
 * Shows a medium message at the top with the holes text and completes on a tap or left click at
 * least one second after Enter, which sets the start time; OnComplete closes the message. Nothing
 * else in the scene is changed.
 */
using UnityEngine;

public class TutorialShowHoles : Tutorial
{
    const float DURATION_TIME = 1f;
    
    UITutorialMessageEntry messageEntry;
    float startTime;
    
    public TutorialShowHoles()
    {
        this.description = GlobalStringManager.dict["tutorial_show_holes"];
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
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
        startTime = MonoInstance<TimeManager>.instance.time;
    }
    
    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
    }
}
