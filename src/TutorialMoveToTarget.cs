/*
 * Works like TutorialMoveToMount, but toward a fixed position given to the constructor, with an
 * indicator light at the target. Enter shows the mask and places the light 1.5 units below the
 * target. After one second, CheckComplete opens movement and the arrow, and the step ends once the
 * player is within 2.5 units. OnComplete hides the mask, light and arrow but, unlike the mount
 * version, leaves movement unlocked.
 */
using UnityEngine;

public class TutorialMoveToTarget : Tutorial
{
    private UITutorialMessageEntry messageEntry;
    private float startTime;
    private Vector3 targetPosition;

    public TutorialMoveToTarget(Vector3 position)
    {
        description = GlobalStringManager.dict["tutorial_move_to_target"];
        targetPosition = position;
    }

    public override bool CheckComplete()
    {
        // A one-time unlock: once isMovable is true, this block no longer runs.
        if (MonoInstance<TimeManager>.instance.time - startTime > 1f && !MonoInstance<TutorialManager>.instance.inputHandler.isMovable)
        {
            MonoInstance<TutorialManager>.instance.objBlackMask.active = false;
            MonoInstance<TutorialManager>.instance.objCutoutMask.active = false;
            MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
            MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
            MonoInstance<TutorialManager>.instance.objIndicateArrow.SetActiveRecursively(true);
            MonoInstance<GameSceneController>.instance.uiPlaying.joyStick.Show();
            MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
            MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
        }
        SetIndicateArrow();
        return Vector3.Distance(targetPosition, MonoInstance<World>.instance.player.pos) < 2.5f;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Top);
        MonoInstance<TutorialManager>.instance.objBlackMask.active = true;
        MonoInstance<TutorialManager>.instance.objCutoutMask.active = true;
        MonoInstance<TutorialManager>.instance.trCutoutMask.localPosition = Vector3.zero;
        MonoInstance<TutorialManager>.instance.trCutoutMask.localScale = new Vector3(2.5f, 2.5f, 1f);
        MonoInstance<TutorialManager>.instance.indicateLight.SetActiveRecursively(true);
        // Because localPosition is set, the point 1.5 below the target is measured in the space of
        // the light's parent.
        MonoInstance<TutorialManager>.instance.indicateLight.transform.localPosition = targetPosition - new Vector3(0, 1.5f, 0);
        startTime = MonoInstance<TimeManager>.instance.time;
    }

    public override void OnComplete()
    {
        MonoInstance<TutorialManager>.instance.objBlackMask.active = false;
        MonoInstance<TutorialManager>.instance.objCutoutMask.active = false;
        MonoInstance<TutorialManager>.instance.indicateLight.SetActiveRecursively(false);
        MonoInstance<TutorialManager>.instance.objIndicateArrow.SetActiveRecursively(false);
        messageEntry.ShowOver();
    }

    private void SetIndicateArrow()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(targetPosition);
        if (screenPos.z < 0)
        {
            screenPos *= -1;
        }
        float offsetX = screenPos.x - Screen.width / 2;
        float offsetY = screenPos.y - Screen.height / 2;
        float x = offsetX * 800.0f / Screen.width;
        float y = offsetY * 800.0f / Screen.width;
        Vector2 screenVector = new Vector2(x, y);
        // The angle is unsigned, so it is negated for targets right of center to turn the arrow
        // clockwise; a target straight above center gives 0 and the arrow points up.
        float angle = Vector2.Angle(screenVector, Vector2.up);
        if (x > 0)
        {
            angle *= -1;
        }
        MonoInstance<TutorialManager>.instance.trIndicateArrow.rotation = Quaternion.Euler(0f, 0f, angle);
    }
}
