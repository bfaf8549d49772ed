using UnityEngine;

public class BlockLavaStill : Block
{
    protected enum OccupyType
    {
        None = 0,
        Forbid = 1,
        /// <summary>
        /// can be override without creating a stone
        /// </summary>
        Override = 2, Stone = 3
    }
    public int maxDecay;

    public BlockLavaStill(BlockType type) : base(type)
    {
        maxDecay = 5;
    }
    public BlockLavaStill(BlockType type, DiggingType material) : base(type, material)
    {
        maxDecay = 5;
    }

    #region Implement base methods
    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {
        meshGenerator.AddLavaStill(chunk, blockX, blockY, blockZ, x, y, z, blockLight);
    }
    public override int GetDropItem(int metaData)
    {
        return -1;
    }
    protected OccupyType IsBlockLavaCanOccupy(Map map, Vector3i pos, int metaData)
    {
        // Out of map bound? forbid
        if (!map.IsBlockExist(pos.x, pos.y, pos.z))
        {
            return OccupyType.Forbid;
        }
        Block block = map.GetBlock(pos.x, pos.y, pos.z);
        // Higher or equal decay flow? nothing to do
        if (block.type == BlockType.LavaFlow)
        {
            // Flowing lava is replaced only if its decay is lower than the new value, so a
            // stronger flow is never weakened; it is lava already, not a blocked cell.
            if (map.GetBlockMetaData(pos.x, pos.y, pos.z) < metaData)
            {
                return OccupyType.Override;
            }
            return OccupyType.None;
        }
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
    public override void OnBlockAdd(World world, int worldX, int worldY, int worldZ)
    {
        // New lava always starts at full strength regardless of any metadata given at placement.
        world.map.SetBlockMetaData(worldX, worldY, worldZ, maxDecay);
    }
    public override void UpdateTick(World world, Chunk chunk, int x, int y, int z)
    {
        int worldX = (chunk.chunkX << 4) + x,
            worldY = y,
            worldZ = (chunk.chunkZ << 4) + z;
        Vector3i worldPos = new Vector3i(worldX, worldY, worldZ);

        // Checks below with maxDecay so falling lava can replace any weaker flow beneath.
        OccupyType down = IsBlockLavaCanOccupy(world.map, worldPos + Vector3i.Down, maxDecay);
        switch (down)
        {
            case OccupyType.Override:
                // Always produce max decay lava below
                chunk.SetBlockType(x, y - 1, z, BlockType.LavaFlow);
                chunk.SetBlockMetaData(x, y - 1, z, maxDecay);
                chunk.markedUpdate = true;
                break;
            case OccupyType.Stone:
                chunk.SetBlockType(x, y - 1, z, BlockType.Stone);
                chunk.markedUpdate = true;
                break;
            default:
                // None (lava below, still or falling) does nothing; only a blocked cell below lets
                // still lava spread sideways at maxDecay - 1.
                if (down == OccupyType.Forbid)
                {
                    for (int i = 0; i < directions.Length; i++)
                    {
                        Vector3i pos = worldPos + directions[i];

                        switch (IsBlockLavaCanOccupy(world.map, pos, maxDecay - 1))
                        {
                            case OccupyType.Override:
                                world.map.SetBlockType(pos.x, pos.y, pos.z, BlockType.LavaFlow);
                                world.map.SetBlockMetaData(pos.x, pos.y, pos.z, maxDecay - 1);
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
    #endregion
}
