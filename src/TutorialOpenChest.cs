/*
 * Tutorial step that asks the player to open a chest. Enter turns interaction on, shows a medium
 * message at the top and plays the finger-press animation at the origin of the finger's parent.
 * CheckComplete reports done once the chest UI's game object is active. OnComplete closes the
 * message, hides the finger, turns interaction back off and stops the animation.
 */
using UnityEngine;

public class TutorialOpenChest : Tutorial {

    private UITutorialMessageEntry messageEntry;

    public TutorialOpenChest(string description){
        this.description = description;
    }

    public override bool CheckComplete(){
        return MonoInstance<GameSceneController>.instance.uiChest.gameObject.active;

    }

    public override void Enter(){
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
        MonoInstance<TutorialManager>.instance.imgFinger.active = true;
        MonoInstance<TutorialManager>.instance.imgFinger.transform.localPosition = Vector3.zero;
        MonoInstance<TutorialManager>.instance.PlayAnimation("fingerPress");

    }

    public override void OnComplete(){
        messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.imgFinger.active = false;        
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
        MonoInstance<TutorialManager>.instance.StopAnimation();
    }

}
