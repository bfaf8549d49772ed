/// <summary>
/// Places blocks for the player; remembers which block type the next placement puts down.
/// </summary>
public class BlockAdder
{
	public BlockType currentBlockType;

	public void ChangeCurrentBlockType(BlockType type)
	{
		currentBlockType = type;
	}
}
