/// <summary>
/// Ladder block that can be placed only against the side of a solid block, turns to air when the
/// block matching its metadata side is dug, is drawn by the mesh generator's ladder routine, and
/// takes its collision box from a table row chosen by metadata.
/// </summary>
public class BlockLadder : Block
{
    /// <summary>
    /// Row k-1 serves metadata k; rows 1-4 are 0.1-thick slabs along one edge, and row 5 is a
    /// 0.2-thick slab centred between z 0.4 and 0.6.
    /// </summary>
    static float[][] ladderAABBOffset = {
        new float[]{ 0, 0, 0, 1, 1, 0.1f },
        new float[]{ 0, 0, 0.9f, 1, 1, 1 },
        new float[]{ 0.9f, 0, 0, 1, 1, 1 },
        new float[]{ 0, 0, 0, 0.1f, 1, 1 },
        new float[]{ 0, 0, 0.4f, 1, 1, 0.6f },
    };

    public BlockLadder(BlockType type) : base(type) { }
    public BlockLadder(BlockType type, DiggingType material) : base(type, material) { }

    public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
    {
        return direction != BlockFromDirection.Up && direction != BlockFromDirection.Down && attachBlock.IsSolid();
    }
    public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
    {
        // Metadata 1 to 5 pairs with Back, Forward, Right, Left and Down; for example, metadata 2
        // with a dug Forward neighbour gives Air, while any other pairing leaves the ladder in
        // place.
        if (direction == BlockFromDirection.Back && metaData == 1 ||
            direction == BlockFromDirection.Forward && metaData == 2 ||
            direction == BlockFromDirection.Right && metaData == 3 ||
            direction == BlockFromDirection.Left && metaData == 4 ||
            direction == BlockFromDirection.Down && metaData == 5)
        {
            return DiggingConvertType.Air;
        }
        return DiggingConvertType.None;
    }
    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {
        meshGenerator.AddLadder(chunk, blockX, blockY, blockZ, x, y, z, blockLight);
    }

    public override float[] GetAABBOffset(int metaData)
    {
        // Metadata outside 1 to 5, such as 0 or 6, returns null instead of indexing past the
        // table.
        if (metaData >= 1 && metaData <= ladderAABBOffset.Length)
        {
            return ladderAABBOffset[metaData - 1];
        }
        return null;
    }
    public override bool IsDirectional()
    {
        return true;
    }
}
