/*
 * Flowing lava, which reuses OccupyType, maxDecay, directions and IsBlockLavaCanOccupy from
 * BlockLavaStill. UpdateTick first tries the cell below: it fills it with full-strength flow or
 * turns water there into stone. Only when the cell below is blocked does lava spread sideways, one
 * decay step weaker. GetFlowDirection turns the decay differences with the four horizontal
 * neighbours into a unit vector, or straight down when lava lies above. Flowing lava drops
 * nothing.
 */
using System;
using UnityEngine;

public class BlockLavaFlow : BlockLavaStill
{
    public BlockLavaFlow(BlockType type) : base(type)
    {
    }
    public BlockLavaFlow(BlockType type, DiggingType material) : base(type, material)
    {
    }

    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {
        meshGenerator.AddLavaFlow(chunk, blockX, blockY, blockZ, x, y, z, blockLight);
    }
    /// <summary>
    /// -1 means no item is dropped.
    /// </summary>
    public override int GetDropItem(int metaData)
    {
        return -1;
    }
    public Vector3 GetFlowDirection(Map map, int worldX, int worldY, int worldZ)
    {
        Vector3 flowDirection = Vector3.zero;
        // Actual decay
        int metaData = map.GetBlockMetaData(worldX, worldY, worldZ);

        // Whether block above is lava, if so, force direction downwards
        if (map.IsBlockExist(worldX, worldY + 1, worldZ))
        {
            switch (map.GetBlockType(worldX, worldY + 1, worldZ))
            {
                // Lava directly above overrides the neighbour sum, so falling columns point
                // straight down.
                case BlockType.LavaFlow:
                case BlockType.LavaStill:
                    return new Vector3(0, -1f, 0);
            }
        }

        // Get neighbor metadata, to subtract from current metadata and convert to
        // direction vector
        for (int i = 0; i < 4; i++)
        {
            int offsetX = worldX,
                offsetZ = worldZ;
            switch (i)
            {
                case 0:
                    offsetX = worldX - 1;
                    break;
                case 1:
                    offsetZ = worldZ - 1;
                    break;
                case 2:
                    offsetX = worldX + 1;
                    break;
                case 3:
                    offsetZ = worldZ + 1;
                    break;
            }
            // Neighbours outside the map, or ones that are not lava, add nothing to the sum.
            if (map.IsBlockExist(offsetX, worldY, offsetZ))
            {
                switch (map.GetBlockType(offsetX, worldY, offsetZ))
                {
                    case BlockType.LavaFlow:
                    case BlockType.LavaStill:
                        int neighborMetaData = map.GetBlockMetaData(offsetX, worldY, offsetZ);
                        // Decay (strength) falls as lava goes far from its source,
                        // we need direction opposed to the decay increase
                        int delta = metaData - neighborMetaData;
                        // Each term points toward the neighbour scaled by the decay gap; at decay
                        // 4 with a +x neighbour of 3, delta is 1 and adds (+1,0,0), so the vector
                        // points toward weaker lava.
                        flowDirection = flowDirection + new Vector3((offsetX - worldX) * delta, 0, (offsetZ - worldZ) * delta);
                        break;
                }
            }
        }
        // When no neighbour is lava or the terms cancel, the sum is zero and Unity's Normalize
        // leaves it at zero.
        flowDirection.Normalize();
        return flowDirection;
    }
    /// <summary>
    /// Same rules as IsBlockLavaCanOccupy but without the decay comparison for flowing lava;
    /// UpdateTick makes that check itself for the cell below.
    /// </summary>
    protected OccupyType IsBlockLavaCanFlowTo(Map map, Vector3i pos)
    {
        // Out of map bound? forbid
        if (!map.IsBlockExist(pos.x, pos.y, pos.z))
        {
            return OccupyType.Forbid;
        }
        Block block = map.GetBlock(pos.x, pos.y, pos.z);
        // Solid block? forbid
        if (block.IsSolid())
        {
            return OccupyType.Forbid;
        }
        // Still lava? nothing to do
        if (block.type == BlockType.LavaStill)
        {
            return OccupyType.None;
        }
        // Water? turns into stone
        if (block.type == BlockType.WaterFlow ||
            block.type == BlockType.WaterStill ||
            block.type == BlockType.Water)
        {
            return OccupyType.Stone;
        }
        return OccupyType.Override;
    }
    public override bool NeedUpdate()
    {
        return true;
    }
    public override void UpdateTick(World world, Chunk chunk, int x, int y, int z)
    {
        // Chunks are 16 wide, so shifting by 4 multiplies by 16: chunkX 2 with local x 3 gives
        // world x 35.
        int worldX = (chunk.chunkX << 4) + x,
            worldY = y,
            worldZ = (chunk.chunkZ << 4) + z;
        Vector3i worldPos = new Vector3i(worldX, worldY, worldZ);

        int currentDecay = chunk.GetBlockMetaData(x, y, z);

        OccupyType down = IsBlockLavaCanFlowTo(world.map, worldPos + Vector3i.Down);
        switch (down)
        {
            case OccupyType.Override:
                // The cell below is rewritten only if it is not already flowing lava at maxDecay,
                // so a full-strength column is not set again and its chunk is not marked again.
                if (chunk.GetBlockType(x, y - 1, z) != BlockType.LavaFlow || chunk.GetBlockMetaData(x, y - 1, z) < maxDecay)
                {
                    // Always produce max decay lava below
                    chunk.SetBlockType(x, y - 1, z, BlockType.LavaFlow);
                    chunk.SetBlockMetaData(x, y - 1, z, maxDecay);
                    // Flags the chunk as changed after the write.
                    chunk.markedUpdate = true;
                }
                break;
            case OccupyType.Stone:
                chunk.SetBlockType(x, y - 1, z, BlockType.Stone);
                chunk.markedUpdate = true;
                break;
            default:
                // A None result below (still lava) does nothing. Sideways spread needs a blocked
                // cell below and decay of at least 2, so new cells get at least 1: decay 3 spreads
                // at 2, those spread at 1, and decay 1 stops.
                if (down == OccupyType.Forbid && currentDecay >= 2)
                {
                    for (int i = 0; i < directions.Length; i++)
                    {
                        Vector3i pos = worldPos + directions[i];

                        // Passing currentDecay - 1 means existing flow is raised only when it is
                        // weaker than the new value; equal or stronger flow is left alone.
                        switch (IsBlockLavaCanOccupy(world.map, pos, currentDecay - 1))
                        {
                            case OccupyType.Override:
                                world.map.SetBlockType(pos.x, pos.y, pos.z, BlockType.LavaFlow);
                                world.map.SetBlockMetaData(pos.x, pos.y, pos.z, currentDecay - 1);
                                // Neighbours can lie in another chunk, so this writes through the
                                // world map and marks the chunk found from the world coordinates
                                // shifted by 4.
                                world.map.GetChunk(pos.x >> 4, pos.z >> 4).markedUpdate = true;
                                break;
                            case OccupyType.Stone:
                                world.map.SetBlockType(pos.x, pos.y, pos.z, BlockType.Stone);
                                world.map.GetChunk(pos.x >> 4, pos.z >> 4).markedUpdate = true;
                                break;
                        }
                    }
                }
                break;
        }
    }
}
