/// <summary>
/// What a block turns into when a neighbour is dug (Block.ConvertAfterDiggingAround).
/// </summary>
public enum DiggingConvertType
{
	None,
	Air,
	WaterStill,
	LavaStill
}
