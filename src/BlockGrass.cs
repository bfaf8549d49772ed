/// <summary>
/// Tall grass.
/// </summary>
public class BlockGrass : Block
{
	public BlockGrass(BlockType type) : base(type)
	{
	}
}
