/*
 * A step that teaches camera rotation. Enter hides most of the playing HUD, shows a black mask
 * with a cutout over the arrow and a swipe animation, and allows only rotation on the input
 * handler. CheckComplete adds up the angle between the player's rotation on successive calls and
 * finishes once the total passes the angle given to the constructor; the masks drop as soon as any
 * turn is seen. OnComplete clears the mask pieces and stops the animation, but it leaves the
 * hidden HUD objects as they are.
 */
using UnityEngine;

public class TutorialRotateCamera : Tutorial
{
    readonly string animSwipe = "tutorialSwipe";

    private float angleNeedRotate;
    private float angleRotated;

    Quaternion lastRotation;
    private UITutorialMessageEntry messageEntry;

    public TutorialRotateCamera(float rotateAngle)
    {
        angleNeedRotate = rotateAngle;
        description = GlobalStringManager.dict["tutorial_change_view"];
    }

    public override bool CheckComplete()
    {
        // Quaternion.Angle is never negative, so the total only grows: turning 30 degrees one way
        // and then 30 back counts as 60, not 0.
        angleRotated += Mathf.Abs(Quaternion.Angle(MonoInstance<World>.instance.player.GetRotation(), lastRotation));
        lastRotation = MonoInstance<World>.instance.player.GetRotation();        
        // The masks go away on the first nonzero turn, well before the total passes
        // angleNeedRotate.
        if (angleRotated > 0)
        {
            MonoInstance<TutorialManager>.instance.objBlackMask.active = false;
            MonoInstance<TutorialManager>.instance.objCutoutMask.active = false;
        }
        return angleRotated > angleNeedRotate;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Top);
        MonoInstance<GameSceneController>.instance.uiPlaying.objPlayerStatus.SetActive(false);
        MonoInstance<GameSceneController>.instance.uiPlaying.shortPackage.SetActive(false);
        MonoInstance<GameSceneController>.instance.uiPlaying.testView.SetActive(false);
        MonoInstance<GameSceneController>.instance.uiPlaying.money.SetActive(false);
        MonoInstance<GameSceneController>.instance.uiPlaying.buttons.SetActive(false);
        MonoInstance<GameSceneController>.instance.uiPlaying.btPause.SetActive(false);
        // Seeds lastRotation so that the first CheckComplete measures from the rotation at entry
        // and not from a default quaternion.
        lastRotation = MonoInstance<World>.instance.player.GetRotation();

        MonoInstance<TutorialManager>.instance.objBlackMask.active = true;
        MonoInstance<TutorialManager>.instance.objCutoutMask.active = true;

        MonoInstance<TutorialManager>.instance.trCutoutMask.localPosition = MonoInstance<TutorialManager>.instance.imgArrow.transform.localPosition;
        // The cutout sits on the arrow and is scaled by 2.5 on x and y; OnComplete sets the scale
        // back to one.
        MonoInstance<TutorialManager>.instance.trCutoutMask.localScale = new Vector3(2.5f, 2.5f, 1.0f);
        MonoInstance<TutorialManager>.instance.imgArrow.active = true;
        MonoInstance<TutorialManager>.instance.imgCircle.active = true;
        MonoInstance<TutorialManager>.instance.imgFinger.active = true;
        MonoInstance<TutorialManager>.instance.PlayAnimation(animSwipe);

        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
    }

    public override void OnComplete()
    {
        MonoInstance<TutorialManager>.instance.objBlackMask.active = false;
        MonoInstance<TutorialManager>.instance.objCutoutMask.active = false;
        MonoInstance<TutorialManager>.instance.trCutoutMask.localScale = Vector3.one;
        MonoInstance<TutorialManager>.instance.imgArrow.active = false;
        MonoInstance<TutorialManager>.instance.imgCircle.active = false;
        MonoInstance<TutorialManager>.instance.imgFinger.active = false;
        MonoInstance<TutorialManager>.instance.StopAnimation();

        messageEntry.ShowOver();
    }
}
