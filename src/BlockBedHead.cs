/// <summary>
/// Head half of a bed.
/// </summary>
public class BlockBedHead : Block
{
	public BlockBedHead(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
