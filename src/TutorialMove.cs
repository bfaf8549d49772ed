/*
 * Teaches walking with the joystick. Enter darkens the screen except for a cutout over the
 * joystick and allows movement without rotation. CheckComplete adds up the player's travel each
 * frame, and OnComplete lifts the mask and reshapes the world and package for the steps that
 * follow.
 */
using UnityEngine;

public class TutorialMove : Tutorial
{
    protected float distanceMoved;
    protected float distanceNeedMove;
    protected Vector3 lastPosition;
    protected UITutorialMessageEntry messageEntry;

    public TutorialMove(float distance)
    {
        this.distanceNeedMove = distance;
        this.description = GlobalStringManager.dict["tutorial_move"];
    }

    public override bool CheckComplete()
    {
        // Distance is summed frame by frame, so walking back and forth counts in full. With
        // distanceNeedMove 30, moves of 12, 10 and 8.5 give 30.5 and the step completes; exactly
        // 30 would not, because the test is strictly greater.
        distanceMoved += Mathf.Abs(Vector3.Distance(MonoInstance<World>.instance.player.transform.position, lastPosition));
        lastPosition = MonoInstance<World>.instance.player.transform.position;
        // The mask is dropped as soon as any movement is seen, before the distance target is met.
        if (distanceMoved > 0f)
        {
            MonoInstance<TutorialManager>.instance.objBlackMask.active = false;
            MonoInstance<TutorialManager>.instance.objCutoutMask.active = false;
        }
        return distanceMoved > distanceNeedMove;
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
        // Converts the joystick's world position into the tutorial panel's local space, so the
        // cutout sits over the joystick.
        MonoInstance<TutorialManager>.instance.trCutoutMask.localPosition = MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(uiPlaying.joyStick.transform.position);
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;

        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
    }

    public override void OnComplete()
    {
        MonoInstance<TutorialManager>.instance.objBlackMask.active = false;
        MonoInstance<TutorialManager>.instance.objCutoutMask.active = false;
        messageEntry.ShowOver();

        var forbidPlanes = MonoInstance<TutorialManager>.instance.forbidPlaneList;
        for (int i = 0; i < forbidPlanes.Count; i++)
        {
            forbidPlanes[i].SetActiveRecursively(false);
        }

        // After the forbid planes are switched off, a 46 by 88 area (i 46 to 91, j 33 to 120,
        // third coordinate 64) is set to Air, 4048 blocks in all.
        for (int i = 46; i <= 91; i++)
        {
            for (int j = 33; j <= 120; j++)
            {
                MonoInstance<World>.instance.map.SetBlockType(i, j, 64, BlockType.Air);
            }
        }

        MonoInstance<World>.instance.itemPackage.AddItem(Block.New_Wood_23.blockID, 80, -1);
        MonoInstance<World>.instance.itemPackage.ClearItemForId(0);
    }
}
