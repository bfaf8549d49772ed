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

	// Like the hag's tree without panic, sun escape and wander: the boss casts at the player in
	// range, waits its cool time, comes at him from afar and otherwise idles.
	protected override void AddExtraBevTreeNode()
	{
		this.bevRoot.AddChildNode(new AnimalBehavior_MagicAttackTarget(this.bevRoot, null, this.attackDuration, this.cooltime));
		this.bevRoot.AddChildNode(new AnimalBehavior_CoolDown(this.bevRoot));
		this.bevRoot.AddChildNode(new AnimalBehavior_MoveToTarget(this.bevRoot, null));
		this.bevRoot.AddChildNode(new AnimalBehavior_Idle(this.bevRoot, new UnityEngine.Vector2(2f, 4f), AnimalBehavior_Idle.IdleAnimationType.Idle));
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
