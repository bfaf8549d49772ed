/*
 * Tutorial step that completes when the item package holds at least itemCount of itemID. Enter
 * shows the message, turns on rotation, movement and the joystick, shows a black mask and resets
 * the cutout's scale. After 0.9 s, CheckComplete opens a cutout in the mask over the dropped
 * item's screen position, and any touch or click removes both masks. OnComplete hides the masks
 * too and stops the player.
 */
using UnityEngine;

public class TutorialCollect : Tutorial {
    UITutorialMessageEntry messageEntry;

    int itemID;
    int itemCount;

    float startTime;

    public TutorialCollect(string description, int itemID, int amount) {
        this.description = description;
        this.itemID = itemID;
        this.itemCount = amount;
    }

    public override bool CheckComplete() {
        // 遮挡玩家进行自动拾取
        if (MonoInstance<TimeManager>.instance.time - startTime < 0.9f) {
            return false;
        }
        // 避免将中间过渡屏蔽也显示颜色
        if (MonoInstance<TimeManager>.instance.time - startTime > 0.9f) {
            // Opens the cutout only once, and only while the black mask is still shown, so once a
            // tap has hidden the masks they stay hidden.
            if (MonoInstance<TutorialManager>.instance.objBlackMask.active && !MonoInstance<TutorialManager>.instance.objCutoutMask.active) {
                MonoInstance<TutorialManager>.instance.objCutoutMask.active = true;
                Vector3 screenPos;
                Vector3 pos = MonoInstance<FallObjectController>.instance.GetTargetPosition(itemID);
                // A zero result from GetTargetPosition centres the cutout instead of projecting a
                // position.
                if (pos == Vector3.zero) {
                    MonoInstance<TutorialManager>.instance.trCutoutMask.localPosition = Vector3.zero;
                }
                else {
                    pos.y += 0.1f;
                    screenPos = UnityEngine.Camera.main.WorldToScreenPoint(pos);
                    // A negative z means the point is behind the camera; negating the whole vector
                    // flips x and y to the mirrored screen position.
                    if (screenPos.z < 0) {
                        screenPos *= -1;
                    }
                    // Maps screen pixels to panel units in which the screen width spans 800,
                    // scaling both axes by width to keep proportions; e.g. on 1920x1080 a point at
                    // (1440, 540) gives (200, 0).
                    MonoInstance<TutorialManager>.instance.trCutoutMask.localPosition = new Vector3(
                        (screenPos.x - Screen.width / 2) * 800f / Screen.width,
                        (screenPos.y - Screen.height / 2) * 800f / Screen.width,
                        MonoInstance<TutorialManager>.instance.trCutoutMask.localPosition.z);
                }
            }
        }
        if (UnityEngine.Input.touchCount > 0 || UnityEngine.Input.GetMouseButtonDown(0)) {
            MonoInstance<TutorialManager>.instance.objBlackMask.active = false;
            MonoInstance<TutorialManager>.instance.objCutoutMask.active = false;
        }

        return MonoInstance<World>.instance.itemPackage.GetItemCount(itemID) >= itemCount;
    }

    public override void Enter() {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.joyStick.Show();
        MonoInstance<TutorialManager>.instance.objBlackMask.active = true;
        MonoInstance<TutorialManager>.instance.trCutoutMask.localScale = Vector3.one;
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
        startTime = MonoInstance<TimeManager>.instance.time;
    }

    public override void OnComplete() {
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
        MonoInstance<TutorialManager>.instance.objBlackMask.active = false;
        MonoInstance<TutorialManager>.instance.objCutoutMask.active = false;
        // 静止玩家，避免被拾取的fallObject撞击继续移动
        MonoInstance<World>.instance.player.StopMove();
        messageEntry.ShowOver();
    }
}
