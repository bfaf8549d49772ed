/*
 * Directional light block whose metadata 1 to 5 records what it leans on. It can be placed against
 * a solid block from any direction but Up. It becomes air when its supporting cell is dug.
 * Building its mesh also spawns a flame particle keyed by world position, and destroying it
 * recycles that particle.
 */
using UnityEngine;

public class BlockTorch : Block
{
    /// <summary>
    /// Boxes for metadata 1 to 5, read at metadata - 1. Entries 1 to 4 sit against the -z, +z, +x
    /// and -x faces, and 5 stands centred on the floor.
    /// </summary>
    private static float[][] torchAABBOffset = new float[][]
    {
        new float[]{0.4f, 0.2f, 0, 0.6f, 0.8f, 0.4f},
        new float[]{0.4f, 0.2f, 0.6f, 0.6f, 0.8f, 1},
        new float[]{0.6f, 0.2f, 0.4f, 1, 0.8f, 0.6f},
        new float[]{0, 0.2f, 0.4f, 0.4f, 0.8f, 0.6f},
        new float[]{0.4f, 0f, 0.4f, 0.6f, 0.6f, 0.6f},
    };

    /// <summary>
    /// Flame offsets within the cell, read at metadata - 1. The fifth and sixth entries are
    /// identical.
    /// </summary>
    private static Vector3[] torchFirePosList = new Vector3[]
    {
        new Vector3(0.5f, 0.8f, 0.3f),
        new Vector3(0.5f, 0.8f, 0.7f),
        new Vector3(0.7f, 0.8f, 0.5f),
        new Vector3(0.3f, 0.8f, 0.5f),
        new Vector3(0.5f, 0.6f, 0.5f),
        new Vector3(0.5f, 0.6f, 0.5f),
    };

    public BlockTorch(BlockType _type)
        : base(_type)
    {
    }

    public BlockTorch(BlockType _type, DiggingType _material)
        : base(_type, _material)
    {
    }

    public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
    {
        return direction != BlockFromDirection.Up && attachBlock.IsSolid();
    }

    public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
    {
        // Each wall metadata pairs with the direction that reports removal of the cell it leans
        // on. Metadata 1 hugs the -z face, and Back is passed when the -z neighbour is dug.
        // Metadata 5 pairs with Down, the cell below.
        if ((direction == BlockFromDirection.Back && metaData == 1) ||
            (direction == BlockFromDirection.Forward && metaData == 2) ||
            (direction == BlockFromDirection.Right && metaData == 3) ||
            (direction == BlockFromDirection.Left && metaData == 4) ||
            (direction == BlockFromDirection.Down && metaData == 5))
        {
            return DiggingConvertType.Air;
        }
        return DiggingConvertType.None;
    }

    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map,
        int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {
        meshGenerator.AddTorch(chunk, blockX, blockY, blockZ, x, y, z, blockLight);
        // blockX, blockY and blockZ are used as world coordinates here. The particle's world key
        // stays fixed, while its drawn position is shifted by centerAxis into local space.
        int metaData = map.GetBlockMetaData(blockX, blockY, blockZ);
        Vector3i position = new Vector3i(blockX, blockY, blockZ);
        Vector3i localPos = position - MonoInstance<World>.instance.centerAxis;
        MonoInstance<ParticleController>.instance.Create(ParticleType.TorchFire, position, (Vector3)localPos + torchFirePosList[metaData - 1]);
    }

    public override float[] GetAABBOffset(int metaData)
    {
        // null for metadata outside 1..5.
        if (metaData >= 1 && metaData <= torchAABBOffset.Length)
        {
            return torchAABBOffset[metaData - 1];
        }
        return null;
    }

    public override bool IsDirectional()
    {
        return true;
    }

    /// <summary>
    /// Uses the same world-position key as the Create call in GenBlockMesh, so the matching flame
    /// is recycled.
    /// </summary>
    public override void OnBlockDestroy(World world, int worldX, int worldY, int worldZ)
    {
        MonoInstance<ParticleController>.instance.Recycle(ParticleType.TorchFire, 
            new Vector3i(worldX, worldY, worldZ));
    }
}
