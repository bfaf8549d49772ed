/// <summary>
/// Furnace, and the oven (isOven).
/// </summary>
public class BlockFurnance : Block
{
	public bool isOven;

	public BlockFurnance(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public BlockFurnance(BlockType type, DiggingType material, bool isOven) : base(type, material)
	{
		this.isOven = isOven;
	}
}
