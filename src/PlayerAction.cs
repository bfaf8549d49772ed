/// <summary>
/// Actions the player completes, reported through EntityPlayer.OnActionComplete.
/// </summary>
public enum PlayerAction
{
	Dig,
	Attack,
	MagicAttack
}
