/*
 * Teaches the summon button. Enter shows the mount button, turns on the button mask, raises the
 * summon, dismount and mount-button sprites by 21 depth and clears TutorialManager.IsSummoned.
 * Each CheckComplete call shows the pressing finger over the mount button if it is hidden and
 * returns IsSummoned, so the step ends once that flag is set again. OnComplete turns interaction
 * off, hides the message and finger, and lowers the three sprites by 21.
 */
using UnityEngine;

public class TutorialSummon : Tutorial
{
    UITutorialMessageEntry messageEntry;
    UISprite imgBtMount;

    public TutorialSummon(string description)
    {
        this.description = description;
    }
    
    public override bool CheckComplete()
    {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            // Because of the active check, ShowPressFinger runs only while the finger is hidden;
            // its position is the button's world position in tutorial-panel space.
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(imgBtMount.transform.position));
        }

        return MonoInstance<TutorialManager>.instance.IsSummoned;
    }
    
    public override void Enter()
    {
        this.messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);

        MonoInstance<GameSceneController>.instance.uiPlaying.ShowMountButton();
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
        // The sprite is cached because CheckComplete reads its position and OnComplete must lower
        // the depth of the same sprite.
        imgBtMount = MonoInstance<GameSceneController>.instance.uiPlaying.objBtMount.GetComponent<UISprite>();
        MonoInstance<GameSceneController>.instance.uiPlaying.imgSummon.depth += 21;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgDismount.depth += 21;
        imgBtMount.depth += 21;
        MonoInstance<GameSceneController>.instance.uiPlaying.RefreshPanel();
        // Cleared here so a true value left from earlier cannot end the step on the first check.
        MonoInstance<TutorialManager>.instance.IsSummoned = false;
    }
    
    public override void OnComplete()
    {
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
        this.messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.HidePressFinger();
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgSummon.depth -= 21;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgDismount.depth -= 21;
        imgBtMount.depth -= 21;
        MonoInstance<GameSceneController>.instance.uiPlaying.RefreshPanel();
    }
}
