/*
 * Waits for the wheat at TutorialManager.WheatPos to grow. Enter stores that position, starts the
 * black mask tween, locks input and clears both flags. GrowUp sets the wheat block's metadata to 4
 * and marks its chunk for update; the next CheckComplete shows the message once and completes once
 * more than 2 seconds have passed. OnComplete closes the message and writes the stored position
 * back.
 */
using UnityEngine;

public class TutorialWheatGrowth : Tutorial
{
    UITutorialMessageEntry messageEntry;

    float timeFlag;
    bool isGrowedUp;
    bool isMessageShown;
    Vector3i wheatPos;

    public TutorialWheatGrowth(string description)
    {
        this.description = description;
    }

    public override bool CheckComplete()
    {
        if (isGrowedUp && !isMessageShown)
        {
            messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(this.description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
            isMessageShown = true;
            timeFlag = MonoInstance<TimeManager>.instance.time;
        }

        // The comparison is strict, so exactly 2 s after the message is still false.
        return isMessageShown && MonoInstance<TimeManager>.instance.time - timeFlag > 2f;
    }
    
    public override void Enter()
    {
        wheatPos = MonoInstance<TutorialManager>.instance.WheatPos;

        MonoInstance<GameSceneController>.instance.TweenBlackMask();

        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;

        isGrowedUp = false;
        isMessageShown = false;
    }

    public void GrowUp()
    {
        // A shift by 4 and a mask of 15 split world x and z into 16-wide chunk indices and local
        // offsets, e.g. x 37 gives chunk 2 and local 5, and x -1 gives chunk -1 and local 15; y is
        // used as it is.
        int chunkX = wheatPos.x >> 4;
        int chunkZ = wheatPos.z >> 4;
        int x = wheatPos.x & 15;
        int y = wheatPos.y;
        int z = wheatPos.z & 15;

        Chunk chunk = MonoInstance<World>.instance.map.GetChunk(chunkX, chunkZ);
        if (chunk.GetBlockType(x, y, z) == BlockType.Wheat)
        {
            chunk.SetBlockMetaData(x, y, z, 4);
            chunk.markedUpdate = true;
            chunk.isBlockDirty = true;
        }
        // The flag is set even when the block is not wheat, so the step still moves on.
        isGrowedUp = true;
    }

    public override void OnComplete()
    {
        this.messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.WheatPos = wheatPos;
    }
}
