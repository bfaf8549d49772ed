/*
 * Tutorial step that puts 50 oranges into the item package, refreshes the playing panel and shows
 * a centred message. It finishes on a touch or left mouse press that comes at least DURATION_TIME
 * after Enter.
 */
using UnityEngine;

public class TutorialOrange : Tutorial {

    private const float DURATION_TIME = 1.0f;
    private UITutorialMessageEntry messageEntry;
    private float startTime;

    public TutorialOrange(){
    }

    public override bool CheckComplete(){

        // Suppose Enter ran at time 10.0. A tap at 10.6 gives 0.6 < 1.0 and is ignored, while a
        // tap at 11.0 gives exactly 1.0 and passes.
        if(MonoInstance<TimeManager>.instance.time - startTime < DURATION_TIME)
            return false;

        if((Input.touchCount > 0 || Input.GetMouseButtonDown(0)) == false)
            return false;

        return true;

    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
        startTime = MonoInstance<TimeManager>.instance.time;
        MonoInstance<World>.instance.itemPackage.AddItem(Item.orange.id, 50, -1);
        MonoInstance<GameSceneController>.instance.uiPlaying.RefreshPanel();

    }

    public override void OnComplete(){
        messageEntry.ShowOver();
    }

}
