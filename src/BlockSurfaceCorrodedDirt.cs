/// <summary>
/// Block that drops the item whose index equals BlockType.CorrodedDirt cast to int, whatever its
/// metadata.
/// </summary>
public class BlockSurfaceCorrodedDirt : Block
{
    public BlockSurfaceCorrodedDirt(BlockType _type)
        : base(_type)
    {
    }

    public BlockSurfaceCorrodedDirt(BlockType _type, DiggingType _material)
        : base(_type, _material)
    {
    }

    public override int GetDropItem(int metaData)
    {
        return (int)BlockType.CorrodedDirt;
    }
}
