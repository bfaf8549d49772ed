/*
 * Tutorial step that asks the player to open the oven (converter) screen. Enter turns interaction
 * on, shows a small message at the top, plays the finger-press animation at the finger's local
 * origin and blocks fuel. CheckComplete finishes once the converter UI's game object is active.
 * OnComplete closes the message, hides the finger, turns interaction off and stops the animation.
 */
using UnityEngine;

public class TutorialOpenOven : Tutorial {

    private UITutorialMessageEntry messageEntry;

    public TutorialOpenOven(string description){
        this.description = description;
    }

    public override bool CheckComplete(){

        return MonoInstance<GameSceneController>.instance.uiConverter.gameObject.active;

    }

    public override void Enter(){
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Top);
        MonoInstance<TutorialManager>.instance.imgFinger.active = true;
        MonoInstance<TutorialManager>.instance.imgFinger.transform.localPosition = Vector3.zero;
        MonoInstance<TutorialManager>.instance.PlayAnimation("fingerPress");

        // Fuel stays blocked after this step ends. TutorialOpenFuelDialog is the step that clears
        // the block later on.
        MonoInstance<GameSceneController>.instance.uiConverter.forbidFuel = true;
    }

    public override void OnComplete(){
        messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.imgFinger.active = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
        MonoInstance<TutorialManager>.instance.StopAnimation();
    }

}
