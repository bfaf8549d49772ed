/// <summary>
/// Cactus: stands on sand or on another cactus and pops off when that block goes.
/// </summary>
public class BlockCactus : Block
{
	public BlockCactus(BlockType type) : base(type)
	{
	}

	public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
	{
		return direction == BlockFromDirection.Down
			&& (attachBlock.type == BlockType.Sand || attachBlock.type == BlockType.Cactus);
	}

	public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
	{
		if (direction == BlockFromDirection.Down)
		{
			return DiggingConvertType.Air;
		}
		return DiggingConvertType.None;
	}
}
