/// <summary>
/// Dirt with grass on top.
/// </summary>
public class BlockGrassLand : Block
{
	public BlockGrassLand(BlockType type, DiggingType material) : base(type, material)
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
