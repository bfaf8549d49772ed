/*
 * Flower that can be placed only on top of grass or dirt-type blocks, becomes air when the block
 * below it is dug, and uses a full cube as its box.
 */
using UnityEngine;

public class BlockLightFlower : BlockFlower
{
    float[] lightFlowerAABBOffset;

    public BlockLightFlower(BlockType type) : base(type)
    {
        // The box spans the whole cell from 0 to 1 on every axis.
        lightFlowerAABBOffset = new float[] { 0, 0, 0, 1, 1, 1 };
    }
    public BlockLightFlower(BlockType type, DiggingType material) : base(type, material)
    {
        lightFlowerAABBOffset = new float[] { 0, 0, 0, 1, 1, 1 };
    }

    public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
    {
        // Both conditions must hold: the attach direction must be Down, and the attach block must
        // be grass land, dirt or one of the three corroded dirt types; anything else, including a
        // listed soil reached from a side, is refused.
        if (direction != BlockFromDirection.Down ||
            (attachBlock.type != BlockType.GrassLand &&
            attachBlock.type != BlockType.Dirt &&
            attachBlock.type != BlockType.CorrodedDirt &&
            attachBlock.type != BlockType.CorrodedDirtSurface &&
            attachBlock.type != BlockType.CorrodedDirtLight))
        {
            return false;
        }
        return true;
    }
    public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
    {
        if (direction == BlockFromDirection.Down)
        {
            return DiggingConvertType.Air;
        }
        return DiggingConvertType.None;
    }
    public override float[] GetAABBOffset(int metaData)
    {
        return lightFlowerAABBOffset;
    }
}
