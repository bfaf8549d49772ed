/// <summary>
/// Upper half of a door.
/// </summary>
public class BlockDoorTop : Block
{
	public BlockDoorTop(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
