/// <summary>
/// Lower half of a door.
/// </summary>
public class BlockDoorBottom : Block
{
	public BlockDoorBottom(BlockType type, DiggingType material) : base(type, material)
	{
	}
}
