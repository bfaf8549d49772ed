/*
 * Still water, drawn as liquid and dropping nothing. Hitting it with an empty bucket fills the
 * bucket, removes the water without a main drop and sets the adder's block type to still water.
 * Removing a neighbouring cell turns it into still water, except when the removed cell was above
 * it.
 */
using UnityEngine;

public class BlockWater : Block
{
    public BlockWater(BlockType _type) : base(_type) { }

    public BlockWater(BlockType _type, DiggingType _material) : base(_type, _material) { }

    public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
    {
        // RemoveBlockAt passes Up only to the cell below a removed one. So water reacts to
        // removals beside it and below it, but not above it.
        if (direction != BlockFromDirection.Up)
        {
            return DiggingConvertType.WaterStill;
        }
        return DiggingConvertType.None;
    }

    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map,
        int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {
        meshGenerator.AddLiquid(chunk, type, x, y, z, blockLight);
    }

    public override int GetDropItem(int metaData)
    {
        return -1;
    }

    public override bool OnHit(AABB hitAABB)
    {
        // Any held item other than an empty bucket leaves the hit unhandled.
        if (MonoInstance<World>.instance.handHolder.currentHoldItemId != Item.emptyBucket.id)
        {
            return false;
        }

        MonoInstance<AudioManager>.instance.PlayBlockWater();

        MonoInstance<World>.instance.handHolder.ChangeCurrentHoldItem(Item.waterBucket.id);

        Vector3i position = (Vector3i)hitAABB.getPos();
        position += MonoInstance<World>.instance.centerAxis;
        // false withholds the main drop, so filling the bucket yields no item beyond the bucket
        // change.
        MonoInstance<World>.instance.blockRemover.RemoveBlockAt(position.x, position.y, position.z, false);

        MonoInstance<World>.instance.blockAdder.ChangeCurrentBlockType(BlockType.WaterStill);
        return true;
    }
}
