/// <summary>
/// Gain (support) magic the player can cast on himself or around him.
/// </summary>
public enum GainType
{
	None,
	Heal,
	Defence,
	Hypnosis
}
