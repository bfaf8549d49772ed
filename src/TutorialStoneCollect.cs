/*
 * Asks the player to gather count stone blocks, with movement, rotation, interaction and the
 * joystick turned on. CheckComplete shows the short package bar once, on the first check that
 * finds any stone, and finishes when the package holds at least count stones. OnComplete closes
 * the message, deactivates every plane in forbidPlaneList and sets a fixed rectangle of blocks to
 * air.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialStoneCollect : Tutorial
{
    UITutorialMessageEntry messageEntry;
    int itemCount;
    int itemID;
    bool isShowPackage;

    public TutorialStoneCollect(int count)
    {
        // The count fills placeholder {0} of the localized text and is also kept as the goal.
        this.description = string.Format(GlobalStringManager.dict["tutorial_collect_stone"], count);
        this.itemCount = count;
    }

    public override bool CheckComplete()
    {
        // isShowPackage limits this block to one run per Enter, which resets the flag to false.
        if (!isShowPackage && MonoInstance<World>.instance.itemPackage.GetItemCount(itemID) > 0)
        {
            MonoInstance<GameSceneController>.instance.uiPlaying.ShowShortPackage();
            MonoInstance<GameSceneController>.instance.uiPlaying.imgPackage.gameObject.active = false;
            isShowPackage = true;
        }

        return MonoInstance<World>.instance.itemPackage.GetItemCount(itemID) >= itemCount;
    }

    public override void Enter()
    {
        this.messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, MonoInstance<UIItemIconFactory>.instance.spriteNames[Item.darkIronPickaxe.id], UIMessage.MessagePosition.Top);

        MonoInstance<GameSceneController>.instance.uiPlaying.joyStick.Show();

        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;

        // The stone's block ID serves as the item ID for the package count.
        itemID = Block.stone.blockID;
        isShowPackage = false;

        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;

        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
    }

    public override void OnComplete()
    {
        this.messageEntry.ShowOver();

        List<GameObject> planeList = MonoInstance<TutorialManager>.instance.forbidPlaneList;
        for (int i = 0; i < planeList.Count; i++)
        {
            planeList[i].SetActiveRecursively(false);
        }

        // The loops cover 46 to 91 and 33 to 120 inclusive, with the third argument fixed at 64:
        // 46 × 88 = 4048 SetBlockType calls.
        for (int i = 46; i <= 91; i++)
        {
            for (int j = 33; j <= 120; j++)
            {
                MonoInstance<World>.instance.map.SetBlockType(i, j, 64, BlockType.Air);
            }
        }
    }
}
