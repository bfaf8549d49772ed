/*
 * Block subclass that only forwards its type and digging material to Block.
 */
using UnityEngine;

public class BlockSand : Block
{
    public BlockSand(BlockType _type)
        : base(_type)
    {
    }

    public BlockSand(BlockType _type, DiggingType _material)
        : base(_type, _material)
    {
    }
}
