/*
 * Shows a message at the top with the dark iron pickaxe icon and completes on a tap or left click
 * at least one second after Enter; OnComplete closes the message.
 */
using UnityEngine;

public class TutorialShowPickaxe : Tutorial
{
    const float DURATION_TIME = 1f;
    
    UITutorialMessageEntry messageEntry;
    float startTime;
    
    public TutorialShowPickaxe()
    {
        this.description = GlobalStringManager.dict["tutorial_show_pickaxe"];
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
        // This ShowMessage call takes a sprite name, looked up by the pickaxe's item id in
        // UIItemIconFactory.spriteNames, where the other steps pass a MessageSize.
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, MonoInstance<UIItemIconFactory>.instance.spriteNames[Item.darkIronPickaxe.id], UIMessage.MessagePosition.Top);
        startTime = MonoInstance<TimeManager>.instance.time;
    }
    
    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
    }
}
