/// <summary>
/// Dirt with grass on top.
/// </summary>
public class BlockGrassLand : Block
{
	public BlockGrassLand(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
