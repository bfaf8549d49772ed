/*
 * A climbing block that can be placed only against solid side blocks. It is tinted with its
 * biome's leaves colour and never drops an item. Its collision box is a thin slab on one face,
 * chosen from single-bit metadata values.
 */
using UnityEngine;

public class BlockVine : Block
{
    private static float[][] vineAABBOffset;

    public BlockVine(BlockType _type)
        : base(_type)
    {
    }

    public BlockVine(BlockType _type, DiggingType _material)
        : base(_type, _material)
    {
    }

    static BlockVine()
    {
        // Slabs 0.1 thick on the +z, -x, -z and +x faces, then a full-cell box used for any other
        // metadata.
        vineAABBOffset = new float[][]
        {
            new float[]{ 0, 0, 0.9f, 1, 1, 1 },
            new float[]{ 0, 0, 0, 0.1f, 1, 1 },
            new float[]{ 0, 0, 0, 1, 1, 0.1f },
            new float[]{ 0.9f, 0, 0, 1, 1, 1 },
            new float[]{ 0, 0, 0, 1, 1, 1 },
        };
    }

    public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
    {
        return direction != BlockFromDirection.Up && direction != BlockFromDirection.Down && attachBlock.IsSolid();
    }

    public override Color ColorMultiplier(Biome biome, BlockType type)
    {
        return biome.GetLeavesColor();
    }

    /// <summary>
    /// Looks up the biome from the map on each call. The attribute points callers to the biome
    /// overload above.
    /// </summary>
    [System.Obsolete("To avoid data race, directly get color from biome")]
    public override Color ColorMultiplier(Map map, int worldX, int worldY, int worldZ)
    {
        return Biome.biomeList[map.GetBiomeAt(worldX, worldZ)].GetLeavesColor();
    }

    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map,
        int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {

        meshGenerator.AddVine(chunk, blockX, blockY, blockZ, x, y, z, blockLight);
    }

    public override float[] GetAABBOffset(int metaData)
    {
        // Metadata 1, 2, 4 and 8 pick one slab. Any other value, including combinations such as 3,
        // falls back to the full-cell box at index 4.
        int index = 4;
        switch (metaData)
        {
            case 1:
                index = 0;
                break;
            case 2:
                index = 1;
                break;
            case 4:
                index = 2;
                break;
            case 8:
                index = 3;
                break;
            default:
                break;
        }
        return vineAABBOffset[index];
    }

    public override int GetDropItem(int metaData)
    {
        return -1;
    }
}
