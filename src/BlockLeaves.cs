/*
 * Leaves block whose colour multiplier is the biome's leaves colour and which may yield a sapling
 * or an orange as an extra drop.
 */
using System;
using System.Linq;
using UnityEngine;

public class BlockLeaves : Block
{
    private const float orangeDropRatio = 0.02f, saplingDropRatio = 0.05f;

    public BlockLeaves(BlockType type) : base(type) { }
    public BlockLeaves(BlockType type, DiggingType material) : base(type, material) { }
    public override UnityEngine.Color ColorMultiplier(Biome biome, BlockType type)
    {
        return biome.GetLeavesColor();
    }
    [Obsolete("To avoid data race, directly get color from biome")]
    public override Color ColorMultiplier(Map map, int worldX, int worldY, int worldZ)
    {
        return Biome.biomeList[map.GetBiomeAt(worldX, worldZ)].GetLeavesColor();
    }
    public override int GetExtraDropItem(int metaData)
    {
        // Rolls are checked in order: a sapling at 0.05; an orange only if that roll fails, giving
        // 0.95 × 0.02 = 0.019; otherwise -1.
        if (MathHelper.IsProbabilityTrue(saplingDropRatio))
        {
            return (int)BlockType.Sapling;
        }
        else if (MathHelper.IsProbabilityTrue(orangeDropRatio))
        {
            return Item.orange.id;
        }
        return -1;
    }
}
