/// <summary>
/// A dungeon boss: scaled by the dungeon's ratios, with a health bar while in the boss stage.
/// </summary>
public class EntityBoss : EntityLiving
{
	public override bool IsBoss()
	{
		return true;
	}

	public void ResetByRadio(float healthRadio, float damageRadio, float defenseRadio)
	{
		throw new System.NotImplementedException();
	}
}
