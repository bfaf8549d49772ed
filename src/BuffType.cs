/// <summary>
/// The one buff a creature can carry at a time; saved as int in NBT.
/// </summary>
public enum BuffType
{
	None,
	Frozen,
	Burning,
	Sleep
}
