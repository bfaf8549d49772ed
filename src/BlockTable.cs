/*
 * A block with nine metadata states that can be placed against any diggable block. State 0 uses a
 * full-cell box. States 1, 2, 5 and 6 use a slab thin along z, and 3, 4, 7 and 8 a slab thin along
 * x. Hitting the block rewrites its metadata through indexTransform and flags its chunk so the
 * mesh is rebuilt.
 */
using UnityEngine;

public class BlockTable : Block
{
    /// <summary>
    /// Each instance builds its own copy of the same nine boxes. Both constructors fill identical
    /// values.
    /// </summary>
    private float[][] tableAABBOffset;
    public BlockTable(BlockType _type)
        : base(_type)
    {
        tableAABBOffset = new float[][]
        {
            new float[]{ 0f, 0f, 0f, 1f, 1f,   1f },
            new float[]{ 0f, 0f, 0.4f, 1f, 1f,   0.6f },
            new float[]{ 0f, 0f, 0.4f, 1f, 1f,   0.6f },
            new float[]{ 0.4f, 0f, 0f, 0.6f, 1f,   1f },
            new float[]{ 0.4f, 0f, 0f, 0.6f, 1f,   1f },
            new float[]{ 0f, 0f, 0.4f, 1f, 1f,   0.6f },
            new float[]{ 0f, 0f, 0.4f, 1f, 1f,   0.6f },
            new float[]{ 0.4f, 0f, 0f, 0.6f, 1f,   1f },
            new float[]{ 0.4f, 0f, 0f, 0.6f, 1f,   1f },
        }; 
    }

    public BlockTable(BlockType _type, DiggingType _material)
        : base(_type, _material)
    {
        tableAABBOffset = new float[][]
        {
            new float[]{ 0f, 0f, 0f, 1f, 1f,   1f },
            new float[]{ 0f, 0f, 0.4f, 1f, 1f,   0.6f },
            new float[]{ 0f, 0f, 0.4f, 1f, 1f,   0.6f },
            new float[]{ 0.4f, 0f, 0f, 0.6f, 1f,   1f },
            new float[]{ 0.4f, 0f, 0f, 0.6f, 1f,   1f },
            new float[]{ 0f, 0f, 0.4f, 1f, 1f,   0.6f },
            new float[]{ 0f, 0f, 0.4f, 1f, 1f,   0.6f },
            new float[]{ 0.4f, 0f, 0f, 0.6f, 1f,   1f },
            new float[]{ 0.4f, 0f, 0f, 0.6f, 1f,   1f },
        };
    }

    /// <summary>
    /// Maps 0 to itself and swaps 1 with 5, 2 with 6, 3 with 7, and 4 with 8. A second hit
    /// therefore restores the first state, and paired states share a collision box.
    /// </summary>
    public static int[] indexTransform = new int[] { 0, 5, 6, 7, 8, 1, 2, 3, 4 };

    public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
    {
        return attachBlock.CanDigging();
    }

    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map,
        int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {
        meshGenerator.AddTable(chunk, blockX, blockY, blockZ, x, y, z, blockLight);
    }

    public override float[] GetAABBOffset(int metaData)
    {
        // No range check is done here, so metadata must stay in 0..8.
        return tableAABBOffset[metaData];
    }

    public override bool OnHit(AABB hitAABB)
    {
        MonoInstance<AudioManager>.instance.PlayBlockInterface();
        // The hit box position becomes a cell, and adding centerAxis turns it into world
        // coordinates for the chunk lookup.
        Vector3i position = (Vector3i)hitAABB.getPos();
        position += MonoInstance<World>.instance.centerAxis;
        int chunkX = position.x >> 4;
        int chunkZ = position.z >> 4;
        int blockX = position.x & 15;
        int blockY = position.y;
        int blockZ = position.z & 15;
        Chunk chunk = MonoInstance<World>.instance.map.GetChunk(chunkX, chunkZ);
        int metaData = chunk.GetBlockMetaData(blockX, blockY, blockZ);
        chunk.SetBlockMetaData(blockX, blockY, blockZ, indexTransform[metaData]);
        // Only this chunk is flagged, even when the table sits on a chunk border.
        chunk.markedUpdate = true;
        return true;
    }
}
