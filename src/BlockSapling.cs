/*
 * A plant placed only on top of listed soil blocks. It is removed when the cell beneath it is dug
 * and drawn as crossed faces. On random ticks it asks its biome's tree generator to grow a tree
 * there, then flags the surrounding chunks for rebuild when that succeeds.
 */
using UnityEngine;

public class BlockSapling : Block
{
    /// <summary>
    /// Collision box as x, y, z minimum then x, y, z maximum within the cell: 0.8 wide and 0.9
    /// tall, centred horizontally.
    /// </summary>
    private float[] saplingAABBOffset;

    public BlockSapling(BlockType _type)
        : base(_type)
    {
        saplingAABBOffset = new float[] { 0.1f, 0.0f, 0.1f, 0.9f, 0.9f, 0.9f };
    }

    public BlockSapling(BlockType _type, DiggingType _material)
        : base(_type, _material)
    {
        saplingAABBOffset = new float[] { 0.1f, 0.0f, 0.1f, 0.9f, 0.9f, 0.9f };
    }

    public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
    {
        // Allowed only for direction Down against grass land, dirt or the three corroded dirt
        // variants. Any other case is refused.
        if (direction == BlockFromDirection.Down
            && (attachBlock.type == BlockType.GrassLand || attachBlock.type == BlockType.Dirt 
            || attachBlock.type == BlockType.CorrodedDirt || attachBlock.type == BlockType.CorrodedDirtLight
            || attachBlock.type == BlockType.CorrodedDirtSurface))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// RemoveBlockAt passes Down to the cell above a removed one, so the sapling becomes air when
    /// its support is dug.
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
        meshGenerator.AddCrossFace(chunk, type, blockX, blockY, blockZ, x, y, z, blockLight, 0);
    }

    public override float[] GetAABBOffset(int metaData)
    {
        return saplingAABBOffset;
    }

    /// <summary>
    /// Returning true asks for random updates, which call UpdateTick below.
    /// </summary>
    public override bool NeedRandomUpdate()
    {
        return true;
    }

    public override void UpdateTick(World world, Chunk chunk, int x, int y, int z)
    {
        Map map = world.map;
        // Skips chunks within one chunk of the loaded rectangle's minimum edge or two of its
        // maximum edge. With min 0 and max 10, only chunks 1 to 8 grow, so the neighbour chunks
        // fetched below are inside the rectangle.
        if (chunk.chunkX - map.chunkRectMinX < 1 ||
            map.chunkRectMaxX - chunk.chunkX < 2 ||
            chunk.chunkZ - map.chunkRectMinZ < 1 ||
            map.chunkRectMaxZ - chunk.chunkZ < 2)
        {
            return;
        }

        int biomeCode = chunk.GetBiomeAt(x, z);
        Biome biome = Biome.biomeList[biomeCode];
        ITreeGenerator generator = biome.GetTreeGenerator();
        if(generator != null)
        {
            // Converts the in-chunk x and z offsets to world coordinates for the generator. y is
            // already absolute.
            int worldX = (chunk.chunkX << 4) + x;
            int worldY = y;
            int worldZ = (chunk.chunkZ << 4) + z;
            bool generated = generator.Generate(worldX, worldY, worldZ);
            if(generated)
            {
                // Flags this chunk plus the three chunks toward its nearer x and z edges. Example:
                // x = 3, z = 12 picks the neighbours at (-1, 0), (0, +1) and (-1, +1).
                int neighborX = x < 8 ? -1 : 1;
                int neighborZ = z < 8 ? -1 : 1;
                int chunkX = chunk.chunkX;
                int chunkZ = chunk.chunkZ;
                chunk.markedUpdate = true;
                chunk.isBlockDirty = true;
                map.GetChunk(chunkX + neighborX, chunkZ).markedUpdate = true;
                map.GetChunk(chunkX + neighborX, chunkZ).isBlockDirty = true;
                map.GetChunk(chunkX, chunkZ + neighborZ).markedUpdate = true;
                map.GetChunk(chunkX, chunkZ + neighborZ).isBlockDirty = true;
                map.GetChunk(chunkX + neighborX, chunkZ + neighborZ).markedUpdate = true;
                map.GetChunk(chunkX + neighborX, chunkZ + neighborZ).isBlockDirty = true;
            }
        }
    }
}
