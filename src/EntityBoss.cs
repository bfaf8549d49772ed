/// <summary>
/// A dungeon boss: scaled by the dungeon's ratios, with a health bar while in the boss stage; its
/// death gives the dungeon's coin reward and opens the portal back.
/// </summary>
public class EntityBoss : EntityLiving
{
	public override bool IsBoss()
	{
		return true;
	}

	/// <summary>
	/// Health, damage and defense become the ratios of those of its kind, at full health.
	/// </summary>
	public void ResetByRadio(float healthRadio, float damageRadio, float defenseRadio)
	{
		EntityLiving kind = MonoInstance<EntityFactory>.instance.GetEntityByID(entityID) as EntityLiving;
		maxHealth = (int)(kind.maxHealth * healthRadio);
		damage = kind.damage * damageRadio;
		defense = kind.defense * defenseRadio;
		SetHealth(maxHealth);
	}

	public override void DropItems()
	{
		base.DropItems();
		World world = MonoInstance<World>.instance;
		if (!world.isInBossStage)
		{
			return;
		}
		DungeonPortalInfo portalInfo = world.portalController.GetPortalList(PortalType.Dungeon)[world.dungeonIndex] as DungeonPortalInfo;
		if (portalInfo.dungeonInfo.coinRewards > 0)
		{
			GlobalData.coins += portalInfo.dungeonInfo.coinRewards;
			MonoInstance<GameSceneController>.instance.uiPlaying.RefreshMoney();
		}
		world.portalController.CreateBossPortal();
	}
}
