/*
 * Crop with growth stages 0 to 2 stored in metadata. Growth odds are handed to BlockCrop. The
 * collision box grows with the stage and the mesh frame follows it. Only a fully grown plant
 * yields several main drops plus a ripe sugarbeet.
 */
using UnityEngine;

public class BlockSugarbeet : BlockCrop
{
    private const int GROWTH_PROBABILITY = 180;

    private const int GROWTH_WET_PROBABILITY = 150;

    public const int MAX_META_DATA = 2;

    /// <summary>
    /// One box per stage, indexed by metadata, with heights 0.4, 0.6 and 0.9 of the cell.
    /// </summary>
    private static float[][] sugarbeetAABBOffset;

    public BlockSugarbeet(BlockType _type)
        : base(_type, MAX_META_DATA, GROWTH_PROBABILITY, GROWTH_WET_PROBABILITY)
    {
    }

    public BlockSugarbeet(BlockType _type, DiggingType _material)
        : base(_type, _material, MAX_META_DATA, GROWTH_PROBABILITY, GROWTH_WET_PROBABILITY)
    {
    }

    static BlockSugarbeet()
    {
        sugarbeetAABBOffset = new float[][]
        {
            new float[]{ 0f, 0f, 0f, 1f, 0.4f, 1f },
            new float[]{ 0f, 0f, 0f, 1f, 0.6f, 1f },
            new float[]{ 0f, 0f, 0f, 1f, 0.9f, 1f },
        };
    }

    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map,
        int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {
        // The stage is passed as the last argument, so each growth stage draws its own cross-face
        // frame.
        int metaData = chunk.GetBlockMetaData(x, y, z);
        meshGenerator.AddCrossFace(chunk, type, blockX, blockY, blockZ, x, y, z, blockLight, metaData);
    }

    public override float[] GetAABBOffset(int metaData)
    {
        if (metaData >= 0 && metaData <= MAX_META_DATA)
        {
            return sugarbeetAABBOffset[metaData];
        }
        // null for metadata outside 0..2.
        return null;
    }

    public override int GetDropQuantity(int metaData)
    {
        if (metaData == MAX_META_DATA)
        {
            // should be [1, 3]
            return Random.Range(1, 4);
        }
        return 1;
    }

    /// <summary>
    /// RemoveBlockAt creates this extra drop even when the main drop is withheld for the wrong
    /// tool.
    /// </summary>
    public override int GetExtraDropItem(int metaData)
    {
        if (metaData == MAX_META_DATA)
        {
            return Item.ripeSugarbeet.id;
        }
        return -1;
    }
}
