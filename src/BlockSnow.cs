/*
 * A thin layer that can sit only on top of a solid block. It becomes air when the block beneath it
 * is dug and never drops an item.
 */
using UnityEngine;

public class BlockSnow : Block
{
    private float[] snowAABBOffset;

    public BlockSnow(BlockType _type)
        : base(_type)
    {
        // The collision box is 0.2 tall, while the mesh below is drawn 0.125 tall.
        snowAABBOffset = new float[6] { 0, 0, 0, 1, 0.2f, 1 };
    }

    public BlockSnow(BlockType _type, DiggingType _material)
        : base(_type, _material)
    {
        snowAABBOffset = new float[6] { 0, 0, 0, 1, 0.2f, 1 };
    }

    public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
    {
        return (direction == BlockFromDirection.Down) && attachBlock.IsSolid();
    }

    /// <summary>
    /// Down reaches this block when the cell below it is removed, so losing its support clears it.
    /// </summary>
    public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
    {
        if (direction == BlockFromDirection.Down)
        {
            return DiggingConvertType.Air;
        }
        return DiggingConvertType.None;
    }

    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map,
        int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {
        meshGenerator.AddVarHeightCube(chunk, blockX, blockY, blockZ, x, y, z, type, 0.125f, blockLight);
    }

    public override float[] GetAABBOffset(int metaData)
    {
        return snowAABBOffset;
    }

    public override int GetDropItem(int metaData)
    {
        // no drop item
        return -1;
    }
}
