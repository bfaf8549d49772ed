/// <summary>
/// Gain buffs on the player (heal over time, extra defence) with their strength and duration.
/// </summary>
public class EntityPlayerBuffController
{
	private EntityPlayer player;

	public EntityPlayerBuffController(EntityPlayer player)
	{
		this.player = player;
	}

	public void SetBuff(GainType type, float addition, float duration)
	{
		throw new System.NotImplementedException();
	}
}
