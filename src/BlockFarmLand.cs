/// <summary>
/// Ploughed soil.
/// </summary>
public class BlockFarmLand : Block
{
	public BlockFarmLand(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
