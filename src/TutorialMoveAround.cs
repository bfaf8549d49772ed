/*
 * Variant of TutorialMove with its own message that also allows camera rotation while walking, and
 * refreshes the play panel on Enter. Enter repeats the base setup instead of calling it.
 * OnComplete does call the base version, so TutorialMove's forbid-plane, block-clearing and item
 * changes still run before input is locked and the player stopped.
 */
using UnityEngine;

public class TutorialMoveAround : TutorialMove
{
    public TutorialMoveAround(string description, float distance): base(distance)
    {
        this.description = description;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
        lastPosition = MonoInstance<World>.instance.player.transform.position;
        MonoInstance<TutorialManager>.instance.objBlackMask.active = true;
        MonoInstance<TutorialManager>.instance.objCutoutMask.active = true;
        //using cutout mask
        NewUIPlaying uiPlaying = MonoInstance<GameSceneController>.instance.uiPlaying;
        uiPlaying.joyStick.Show();
        MonoInstance<TutorialManager>.instance.trCutoutMask.localPosition = MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(uiPlaying.joyStick.transform.position);
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;

        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;

        uiPlaying.RefreshPanel();
        
    }

    public override void OnComplete()
    {
        base.OnComplete();
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        // Input is locked before StopMove, so the next step starts with the player standing still.
        MonoInstance<World>.instance.player.StopMove();
    }
}
