using UnityEngine;

/// <summary>
/// The mounts of the world: which are unlocked (kept in GlobalData.mountUnlockArray for every
/// world), which one is chosen for summoning, the food each one digests into summoning favour, and
/// the creatures the player tamed by feeding or summoned.
/// </summary>
public class TamedEntityManager : MonoBehaviour
{
	/// <summary>
	/// Mount slots, one page each on the mount tab; filled from Animal_Feeding, row i to slot i-1.
	/// </summary>
	public const int MOUNT_COUNT = 8;
	/// <summary>
	/// Seconds between two digestion ticks of the feed controllers.
	/// </summary>
	private const float FEED_TICK_INTERVAL = 1f;
	/// <summary>
	/// How far to the player's right a summoned mount appears.
	/// </summary>
	private const float SUMMON_DISTANCE = 2f;

	public TamedEntity[] entitiesCanBeTamed = new TamedEntity[MOUNT_COUNT];
	/// <summary>
	/// The mount the HUD button summons, -1 for none.
	/// </summary>
	public int selectedEntity = -1;

	/// <summary>
	/// The creature of each slot that is out in the world, tamed or summoned.
	/// </summary>
	private EntityLiving[] tamedEntities = new EntityLiving[MOUNT_COUNT];
	private Regulator feedRegulator = new Regulator(FEED_TICK_INTERVAL);

	void Start()
	{
		for (int i = 0; i < entitiesCanBeTamed.Length; i++)
		{
			if (entitiesCanBeTamed[i] != null)
			{
				entitiesCanBeTamed[i].isUnlocked = GlobalData.mountUnlockArray[i];
			}
		}
	}

	/// <summary>
	/// Every tick each mount digests its food; an open mount tab shows the new favour.
	/// </summary>
	void Update()
	{
		if (!feedRegulator.IsReady(Time.deltaTime))
		{
			return;
		}
		for (int i = 0; i < entitiesCanBeTamed.Length; i++)
		{
			if (entitiesCanBeTamed[i] != null)
			{
				entitiesCanBeTamed[i].feedController.UpdateTick();
			}
		}
		MonoInstance<GameSceneController>.instance.uiPackage.uiTabMount.RefreshFeed();
	}

	private int GetIndex(int entityID)
	{
		for (int i = 0; i < entitiesCanBeTamed.Length; i++)
		{
			if (entitiesCanBeTamed[i] != null && entitiesCanBeTamed[i].id == entityID)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// A creature tamed by feeding unlocks its mount and is kept as that mount's creature.
	/// </summary>
	public void AddTamedEntity(EntityLiving entity)
	{
		int index = GetIndex(entity.entityID);
		if (index >= 0)
		{
			UnlockTamedEntity(index);
			tamedEntities[index] = entity;
		}
		if (MonoInstance<World>.instance.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.IsTamed = true;
		}
	}

	public FeedController GetFeedController(int index)
	{
		if(entitiesCanBeTamed[index] == null)
		{
			return null;
		}
		return entitiesCanBeTamed[index].feedController;
	}

	public float GetSummoningFavorabilityRatio(int index)
	{
		TamedEntity entity = entitiesCanBeTamed[index];
		return entity.summoningFavorability / entity.maxSummoningFavorability;
	}

	/// <summary>
	/// Whether the player already has the mount of this kind of creature.
	/// </summary>
	public bool IsEntityTamed(int entityID)
	{
		int index = GetIndex(entityID);
		return index >= 0 && entitiesCanBeTamed[index].isUnlocked;
	}

	/// <summary>
	/// Only an unlocked mount can be chosen; any other index leaves the choice as it is.
	/// </summary>
	public void SetSelect(int index)
	{
		if (index >= 0 && index < entitiesCanBeTamed.Length && entitiesCanBeTamed[index] != null && entitiesCanBeTamed[index].isUnlocked)
		{
			selectedEntity = index;
		}
	}

	/// <summary>
	/// Brings the chosen mount to the player's side once its favour has reached the summoning
	/// threshold; each summon costs summoningFavorDec of it.
	/// </summary>
	public void Summon()
	{
		if (selectedEntity < 0)
		{
			return;
		}
		TamedEntity mount = entitiesCanBeTamed[selectedEntity];
		if (!mount.isUnlocked || mount.summoningFavorability < mount.summoningSucceedFavorability)
		{
			return;
		}
		mount.summoningFavorability = Mathf.Max(mount.summoningFavorability - mount.summoningFavorDec, 0f);
		EntityPlayer player = MonoInstance<World>.instance.player;
		Quaternion yaw = Quaternion.Euler(0f, player.GetRotation().eulerAngles.y, 0f);
		Vector3 position = player.pos + yaw * Vector3.right * SUMMON_DISTANCE;
		EntityLiving entity = tamedEntities[selectedEntity];
		if (entity == null || !entity.gameObject.activeSelf || entity.entityID != mount.id)
		{
			EntityLiving template = MonoInstance<EntityFactory>.instance.GetEntityByID(mount.id) as EntityLiving;
			entity = MonoInstance<AnimalCreator>.instance.Create(new AnimalCreateRequest(template.animalType, position, yaw, template.maxHealth, -1));
			entity.isTamed = true;
			if (entity.saddle != null)
			{
				entity.saddle.enabled = true;
			}
			tamedEntities[selectedEntity] = entity;
		}
		entity.pos = position;
		entity.RefreshAABB();
		if (MonoInstance<World>.instance.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.entitySummoned = entity;
			MonoInstance<TutorialManager>.instance.IsSummoned = true;
		}
	}

	/// <summary>
	/// Unlocks the mount for every world.
	/// </summary>
	public void UnlockTamedEntity(int index)
	{
		entitiesCanBeTamed[index].isUnlocked = true;
		GlobalData.mountUnlockArray[index] = true;
		GlobalDataFile.SaveData();
	}
}
