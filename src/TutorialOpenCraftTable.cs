/*
 * Tutorial step that asks the player to open the crafting table. Enter turns interaction on, shows
 * a medium message at the top and plays the finger-press animation at the finger's local origin.
 * CheckComplete reports done once the package's crafting tab is active. OnComplete closes the
 * message, hides the finger, turns interaction off and stops the animation.
 */
using UnityEngine;

public class TutorialOpenCraftTable : Tutorial {

    private UITutorialMessageEntry messageEntry;

    public TutorialOpenCraftTable(string description){
        this.description = description;
    }

    public override bool CheckComplete(){
        return MonoInstance<GameSceneController>.instance.uiPackage.uiTabCrafting.gameObject.active;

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
