/// <summary>
/// Lamp block that stands on any block that can be dug, becomes air when the block below it is dug,
/// is drawn as crossed faces, and gives the same box for every metadata value.
/// </summary>
public class BlockLamp : Block
{
    /// <summary>
    /// Spans 0.3 to 0.7 on x and z and 0 to 0.9 in height; each instance builds its own array.
    /// </summary>
    float[] lampAABBOffset;

    public BlockLamp(BlockType type) : base(type)
    {
        lampAABBOffset = new float[] { 0.3f, 0, 0.3f, 0.7f, 0.9f, 0.7f };
    }
    public BlockLamp(BlockType type, DiggingType material) : base(type, material)
    {
        lampAABBOffset = new float[] { 0.3f, 0, 0.3f, 0.7f, 0.9f, 0.7f };
    }

    public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
    {
        return attachBlock.CanDigging();
    }
    public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
    {
        if (direction == BlockFromDirection.Down)
        {
            return DiggingConvertType.Air;
        }
        return DiggingConvertType.None;
    }
    public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
    {
        meshGenerator.AddCrossFace(chunk, type, blockX, blockY, blockZ, x, y, z, blockLight, 0);
    }
    public override float[] GetAABBOffset(int metaData)
    {
        return lampAABBOffset;
    }
}
