/*
 * Guides the player to the creature waiting to be tamed. Enter fixes the target and shows a
 * centered mask. A second later, CheckComplete opens movement and shows an arrow that
 * SetIndicateArrow turns toward the target each frame; the step ends when the player is within 2.5
 * units. OnComplete hides the arrow and mask, locks input again and stops the player.
 */
using UnityEngine;

public class TutorialMoveToMount : Tutorial
{
    private UITutorialMessageEntry messageEntry;
    private float startTime;
    private Vector3 targetPosition;

    public TutorialMoveToMount(string description)
    {
        this.description = description;
    }

    public override bool CheckComplete()
    {
        // Runs once: after more than one second, if movement is still locked it unlocks it, and
        // setting isMovable to true stops this block from running again.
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
        targetPosition = MonoInstance<TutorialManager>.instance.entityToBeTamed.pos;
        // Adding Height / 2 aims at the entity's middle. The target is taken only once, so later
        // movement of the entity is not followed.
        targetPosition.y += MonoInstance<TutorialManager>.instance.entityToBeTamed.Height / 2f;
        MonoInstance<TutorialManager>.instance.objBlackMask.active = true;
        MonoInstance<TutorialManager>.instance.objCutoutMask.active = true;
        MonoInstance<TutorialManager>.instance.trCutoutMask.localPosition = Vector3.zero;
        MonoInstance<TutorialManager>.instance.trCutoutMask.localScale = new Vector3(2.5f, 2.5f, 1f);
        startTime = MonoInstance<TimeManager>.instance.time;
    }

    public override void OnComplete()
    {
        MonoInstance<TutorialManager>.instance.objBlackMask.active = false;
        MonoInstance<TutorialManager>.instance.objCutoutMask.active = false;
        MonoInstance<TutorialManager>.instance.objIndicateArrow.SetActiveRecursively(false);
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<World>.instance.player.StopMove();
        messageEntry.ShowOver();
    }

    private void SetIndicateArrow()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(targetPosition);
        // A point behind the camera gives z below zero; all components are then negated before the
        // offset is taken.
        if (screenPos.z < 0)
        {
            screenPos *= -1;
        }
        float offsetX = screenPos.x - Screen.width / 2;
        float offsetY = screenPos.y - Screen.height / 2;
        float x = offsetX * 800.0f / Screen.width;
        float y = offsetY * 800.0f / Screen.width;
        Vector2 screenVector = new Vector2(x, y);
        // Vector2.Angle is unsigned (0 to 180), so the sign comes from x. For an offset straight
        // to the right, 90 becomes -90, turning the arrow clockwise from up. Both axes share the
        // 800 / Screen.width factor, so the scaling leaves the angle unchanged.
        float angle = Vector2.Angle(screenVector, Vector2.up);
        if (x > 0)
        {
            angle *= -1;
        }
        MonoInstance<TutorialManager>.instance.trIndicateArrow.rotation = Quaternion.Euler(0f, 0f, angle);
    }
}
