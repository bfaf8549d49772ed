/// <summary>
/// Foot half of a bed.
/// </summary>
public class BlockBedFeet : Block
{
	public BlockBedFeet(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
