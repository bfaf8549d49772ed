/// <summary>
/// Ploughed soil.
/// </summary>
public class BlockFarmLand : Block
{
	public BlockFarmLand(BlockType type, DiggingType material) : base(type, material)
	{
	}

	/// <summary>
	/// Dug, it gives dirt: no bag takes its own id (EntityFallObject).
	/// </summary>
	public override int GetDropItem(int metaData)
	{
		return (int)BlockType.Dirt;
	}
}
