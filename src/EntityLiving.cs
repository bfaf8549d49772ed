/*
 * Base behaviour for living creatures: it holds health, taming, hatred and rage state, runs a
 * behaviour tree each frame, and saves or restores itself through NBT compounds. Damage enters
 * through OnDamage, which scales it by defense, updates hit, rage and hatred state, hands burning
 * and frozen effects to the EntityLivingBuffController, and drives boss UI and kill records.
 * Update first recycles or idles creatures that are in unloaded blocks, far away, ridden or
 * stopped by StopAllAction, and otherwise ticks the tree, the buff controller and the decays.
 * Create does not build the creature itself but queues an AnimalCreateRequest from the compound
 * that GetNbtData writes.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorTree;
using System;
using LibNbt;
using LibNbt.Tags;

public class EntityLiving : Entity
{
	/// <summary>
	/// OnDamage measures defense against this cap, so a defense equal to or above it reduces damage
	/// to zero.
	/// </summary>
	private const float MAX_ARMOR_VALUE = 25.0f;
	/// <summary>
	/// Seconds after an accepted hit during which further OnDamage calls are ignored.
	/// </summary>
	private const float DAMAGE_COOL_TIME = 1.0f;
	/// <summary>
	/// XZ distance (the larger of the X and Z gaps) beyond which IsAwayFromPlayer is true and
	/// Create skips daytime dark monsters.
	/// </summary>
	private const float MAX_DISTANCE_FOR_RECYCLE = 48.0f;

	public int livingID;
	public AnimalType animalType;
	public bool isDarkMonster;
	public int maxHealth = 3;
	/// <summary>
	/// Current health, set to maxHealth on awake and on Reset; zero or below counts as dead
	/// throughout the class.
	/// </summary>
	protected float health;
	public float damage;
	public float defense;
	public float rotateSpeed;
	public float fallDamageReduceRatio = 0.9f;
	public float disappearTime = 2.0f;

	public BevNode bevRoot;
	public BevInputData bevInputData;

	public Material extraMaterial;
	public MeshRenderer[] extraRenderers;
	public SimpleEffectType fireType;
	public Transform firePos;

	public AudioClip idleAudio;
	public AudioClip hitAudio;
	public AudioClip attackAudio;
	public AudioClip deathAudio;

	public Renderer saddle;
	public Transform particleSpawnPos;
	public EntityLivingAnimationController animationController;

	public bool isRidable;
	public bool isRiding;
	public bool isTamed;
	public int feedItemID;
	public int tamingSucceedFavorability;
	public int maxTamingFavorability;
	public float tamingFavorabilityReduceSpeed;
	/// <summary>
	/// Rises by one per accepted feeding up to maxTamingFavorability and decays in Update once
	/// feedTimeInterval passes without food; any entity damage resets it to zero.
	/// </summary>
	protected float tamingFavorability;
	protected float lastFeedTime;
	public float feedTimeInterval;
	public int initTamingProbability;
	public int tamingProbabilityInc;
	/// <summary>
	/// Percent chance, out of 100, that a taming roll succeeds; Reset sets it to
	/// initTamingProbability and it grows by tamingProbabilityInc after every roll.
	/// </summary>
	protected int currentTamingProbability;
	public float ridingSpeedForward;
	public float ridingSpeedBack;
	public float ridingSpeedHorizontal;
	public float ridingJumpSpeed;

	public int exp;
	public List<DropoutUnion> dropoutItems;

	public float hitTime;
	public float cooltime;
	public float attackDuration;

	public int maxHatred;
	/// <summary>
	/// Set to maxHatred by each entity hit the creature survives, and lowered by
	/// hatredDecreasePerSecond once per second in Update.
	/// </summary>
	public int hatred;
	public int hatredDecreasePerSecond;
	private Regulator hatredRegulator;

	public int lastTimeTick;
	/// <summary>
	/// Counts entity hits; once it reaches a positive maxRage, further entity hits no longer set
	/// isHited.
	/// </summary>
	public int rage;
	public int maxRage;

	private float lastDismountTime;
	private float lastDamageTime;

	public EntityLivingBuffController buffController;
	public Color frozenColor;
	protected Material clonedExtraMaterial;

	private bool isTutorialStop;

	/// <summary>
	/// Hook called last in CreateBevTree so that subclasses can append nodes after the die and
	/// sleep nodes.
	/// </summary>
	protected virtual void AddExtraBevTreeNode()
	{
	}

	/// <summary>
	/// Handles one feeding. It returns false without effect for non-ridable, dead or already tamed
	/// creatures, and when less than feedTimeInterval has passed since the last accepted feeding.
	/// Otherwise it plays the idle sound, raises favorability and may attempt taming, and it
	/// returns true even when the taming roll fails.
	/// </summary>
	public virtual bool AddFavorability()
	{
		if(!isRidable || health <= 0.0f || isTamed)
		{
			return false;
		}
		if(MonoInstance<TimeManager>.instance.time - lastFeedTime < feedTimeInterval)
		{
			return false;
		}
		MonoInstance<AudioManager>.instance.PlayAnimalAudio(idleAudio);
		if(MonoInstance<World>.instance.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.IsFeeded = true;
		}
		if(tamingFavorability < maxTamingFavorability)
		{
			tamingFavorability++;
		}
		lastFeedTime = MonoInstance<TimeManager>.instance.time;
		SpawnFavorParticle();
		// A taming roll happens only once favorability reaches tamingSucceedFavorability, the
		// creature is not yet registered as tamed, and the player's skills allow mounts.
		if(!MonoInstance<World>.instance.tamedEntityManager.IsEntityTamed(entityID)
			&& tamingFavorability >= tamingSucceedFavorability
			&& MonoInstance<World>.instance.player.skillManager.CanUseMount())
		{
			// Random.Range with integer bounds returns 0 to 99, so a probability of 30 succeeds on
			// 30 of the 100 values; with an increment of 20, the next attempts use 50 and then 70.
			if(UnityEngine.Random.Range(0, 100) < currentTamingProbability)
			{
				isTamed = true;
				MonoInstance<World>.instance.tamedEntityManager.AddTamedEntity(this);
				// Taming clears the buff state and shows the saddle when one is assigned.
				buffController.Reset();
				if(saddle != null)
				{
					saddle.enabled = true;
				}
			}
			currentTamingProbability += tamingProbabilityInc;
		}
		return true;
	}

	/// <summary>
	/// Records a kill of this creature type for missions, and for achievements when an achievement
	/// manager exists.
	/// </summary>
	public void AddKillCountRecord()
	{
		if(GlobalData.achievementManager != null)
		{
			GlobalData.achievementManager.AddKillCount(livingID, 1);
		}
		MonoInstance<MissionController>.instance.killCounter.AddKillCount(livingID);
	}

	public void AddPlayerExperience()
	{
		MonoInstance<World>.instance.player.skillManager.AddExperience(exp);
	}

	/// <summary>
	/// The extra material is cloned so that per-creature changes to its colour and _Light value do
	/// not touch the shared asset, and every extra renderer is pointed at the clone. The buff
	/// controller is created afterwards because its constructor caches GetMaterial and
	/// GetExtraMaterial.
	/// </summary>
	protected override void AwakeInternal()
	{
		base.AwakeInternal();
		if(extraMaterial != null)
		{
			clonedExtraMaterial = Instantiate(extraMaterial) as Material;
			foreach(MeshRenderer extraRenderer in extraRenderers)
			{
				extraRenderer.material = clonedExtraMaterial;
			}
		}
		health = maxHealth;
		// Starting far in the past lets CanBeRidden pass its one-second dismount wait right away.
		lastDismountTime = -100.0f;
		buffController = new EntityLivingBuffController(this);
		buffController.frozenColor = frozenColor;
		// Ticks once per second and paces the hatred decay in Update.
		hatredRegulator = new Regulator(1.0f);
	}

	public bool CanBeRidden()
	{
		// Riding is refused while the creature is already ridden and for one second after
		// ResetRidden records a dismount.
		return !isRiding && MonoInstance<TimeManager>.instance.time - lastDismountTime > 1.0f;
	}

	/// <summary>
	/// Returns true when the physics ray from this entity's mid-height to the target's mid-height
	/// reports no hit. The ray length is the centre distance shortened by half the target's width:
	/// centres 10 apart with a target width of 2 give a test distance of 9.
	/// </summary>
	public bool CheckAttack(Entity entity)
	{
		PhysicsHelper.RayHitInfo hitInfo;
		Vector3 from = pos;
		from.y += Height / 2.0f;
		Vector3 to = entity.pos;
		to.y += entity.Height / 2.0f;
		Vector3 direction = to - from;
		float distance = direction.magnitude - entity.Width / 2.0f;
		Ray ray = new Ray(from, to - from);
		return !PhysicsHelper.RayCast(ray, out hitInfo, distance, distance, true, true);
	}

	/// <summary>
	/// Restores a saved creature by queueing an AnimalCreateRequest rather than changing this
	/// instance. A dark monster is dropped when the world is loaded and its type is already at the
	/// maximum count. It is also dropped when it is daytime and the saved position is more than
	/// MAX_DISTANCE_FOR_RECYCLE from the player on X or Z.
	/// </summary>
	public override void Create(NbtCompound entityCompound)
	{
		if(isDarkMonster && MonoInstance<World>.instance.isLoaded
			&& MonoInstance<AnimalCreator>.instance.GetCurrentCount(animalType) >= MonoInstance<AnimalCreator>.instance.GetMaxCount(animalType))
		{
			return;
		}

		Vector3 position = new Vector3(entityCompound.Get<NbtFloat>("x").Value,
			entityCompound.Get<NbtFloat>("y").Value,
			entityCompound.Get<NbtFloat>("z").Value);
		Vector3i centerAxis = Vector3i.Zero;
		// The cx and cz tags are optional; when reading them throws, the center axis stays zero.
		try
		{
			centerAxis = new Vector3i(entityCompound.Get<NbtInt>("cx").Value, 0, entityCompound.Get<NbtInt>("cz").Value);
		}
		catch
		{
		}

		if(isDarkMonster && !MonoInstance<DayNightCycleController>.instance.IsAtNight()
			&& Mathf.Max(Mathf.Abs(position.x - MonoInstance<World>.instance.player.lastPosition.x),
				Mathf.Abs(position.z - MonoInstance<World>.instance.player.lastPosition.z)) > MAX_DISTANCE_FOR_RECYCLE)
		{
			return;
		}

		Quaternion rotation = new Quaternion(entityCompound.Get<NbtFloat>("rotX").Value,
			entityCompound.Get<NbtFloat>("rotY").Value,
			entityCompound.Get<NbtFloat>("rotZ").Value,
			entityCompound.Get<NbtFloat>("rotW").Value);
		// Only ridable creatures read the favor and probability tags, matching the tags GetNbtData
		// writes for them.
		if(isRidable)
		{
			MonoInstance<AnimalCreator>.instance.AddCreateRequest(new AnimalCreateRequest(animalType, position, rotation,
				entityCompound.Get<NbtFloat>("health").Value,
				entityCompound.Get<NbtInt>("timeTick").Value,
				entityCompound.Get<NbtFloat>("favor").Value,
				entityCompound.Get<NbtInt>("probability").Value,
				(BuffType)entityCompound.Get<NbtInt>("buffType").Value,
				entityCompound.Get<NbtInt>("buffLevel").Value,
				entityCompound.Get<NbtFloat>("buffPassedTime").Value,
				centerAxis));
		}
		else
		{
			MonoInstance<AnimalCreator>.instance.AddCreateRequest(new AnimalCreateRequest(animalType, position, rotation,
				entityCompound.Get<NbtFloat>("health").Value,
				entityCompound.Get<NbtInt>("timeTick").Value,
				(BuffType)entityCompound.Get<NbtInt>("buffType").Value,
				entityCompound.Get<NbtInt>("buffLevel").Value,
				entityCompound.Get<NbtFloat>("buffPassedTime").Value,
				centerAxis));
		}
	}

	private void CreateBevTree()
	{
		// Children are added in this order: the die node, the sleep node for every type except
		// dragon, then any nodes from AddExtraBevTreeNode.
		bevRoot = new BevNodePrioritySelector(null);
		BevNode dieNode = new AnimalBehavior_Die(bevRoot);
		bevRoot.AddChildNode(dieNode);
		if(animalType != AnimalType.dragon)
		{
			bevRoot.AddChildNode(new AnimalBehavior_Sleep(bevRoot));
		}
		AddExtraBevTreeNode();
	}

	/// <summary>
	/// Entries with the same item id are merged into one drop: each entry rolls its own percentage
	/// and the successes are summed. For example, two entries for one id at 50 percent each yield
	/// zero, one or two items in a single fall object. handledMask marks, by bit index, the entries
	/// already counted. Nothing drops in the tutorial.
	/// </summary>
	public virtual void DropItems()
	{
		if(dropoutItems == null)
		{
			return;
		}
		int handledMask = 0;
		for(int i = 0; i < dropoutItems.Count; i++)
		{
			if((handledMask & (1 << i)) != 0)
			{
				continue;
			}
			int itemID = dropoutItems[i].id;
			int count = 0;
			for(int j = i; j < dropoutItems.Count; j++)
			{
				if(itemID == dropoutItems[j].id)
				{
					if(UnityEngine.Random.Range(0, 100) < dropoutItems[j].probabilityPercentage)
					{
						count++;
					}
					handledMask |= 1 << j;
				}
			}
			if(count > 0 && !MonoInstance<World>.instance.isTutorial)
			{
				MonoInstance<FallObjectController>.instance.CreateFallObject(aabb, itemID, count);
			}
		}
	}

	/// <summary>
	/// Takes the larger of the X and Z gaps and ignores height; a gap of 30 on X and 50 on Z gives
	/// 50.
	/// </summary>
	public float GetDistanceFromPlayer()
	{
		return Mathf.Max(Mathf.Abs(lastPosition.x - MonoInstance<World>.instance.player.lastPosition.x),
			Mathf.Abs(lastPosition.z - MonoInstance<World>.instance.player.lastPosition.z));
	}

	public Material GetExtraMaterial()
	{
		return clonedExtraMaterial;
	}

	public float GetHealth()
	{
		return health;
	}

	public Material GetMaterial()
	{
		return clonedMaterial;
	}

	/// <summary>
	/// Tamed or dead creatures produce no compound, so they are not saved here. The tags mirror
	/// what Create reads: cx and cz store the world's oldCenterAxis, and favor and probability are
	/// written only for ridable creatures.
	/// </summary>
	public override NbtCompound GetNbtData()
	{
		if(isTamed || health <= 0.0f)
		{
			return null;
		}
		NbtCompound compound = new NbtCompound();
		compound.Tags.Add(new NbtInt("id", entityID));
		compound.Tags.Add(new NbtFloat("x", lastPosition.x));
		compound.Tags.Add(new NbtFloat("y", lastPosition.y));
		compound.Tags.Add(new NbtFloat("z", lastPosition.z));
		compound.Tags.Add(new NbtInt("cx", MonoInstance<World>.instance.oldCenterAxis.x));
		compound.Tags.Add(new NbtInt("cz", MonoInstance<World>.instance.oldCenterAxis.z));
		compound.Tags.Add(new NbtFloat("rotX", lastRotation.x));
		compound.Tags.Add(new NbtFloat("rotY", lastRotation.y));
		compound.Tags.Add(new NbtFloat("rotZ", lastRotation.z));
		compound.Tags.Add(new NbtFloat("rotW", lastRotation.w));
		compound.Tags.Add(new NbtFloat("health", health));
		compound.Tags.Add(new NbtInt("timeTick", lastTimeTick));
		if(isRidable)
		{
			compound.Tags.Add(new NbtFloat("favor", tamingFavorability));
			compound.Tags.Add(new NbtInt("probability", currentTamingProbability));
		}
		compound.Tags.Add(new NbtInt("buffType", (int)buffController.GetBuff()));
		compound.Tags.Add(new NbtInt("buffLevel", buffController.BuffLevel));
		compound.Tags.Add(new NbtFloat("buffPassedTime", buffController.PassedTime));
		return compound;
	}

	public bool IsAwayFromPlayer()
	{
		return GetDistanceFromPlayer() > MAX_DISTANCE_FOR_RECYCLE;
	}

	public virtual bool IsBoss()
	{
		return false;
	}

	/// <summary>
	/// A creature counts as friendly once favorability reaches the taming threshold, even before a
	/// taming roll succeeds.
	/// </summary>
	public bool IsFriendly()
	{
		return (isRidable && tamingFavorability >= tamingSucceedFavorability) || isTamed;
	}

	/// <summary>
	/// Outside boss stages this returns false. In a boss stage the position is shifted by the world
	/// center axis and turned into chunk indices by a shift of four. Chunks -2 to 1 on both axes,
	/// which are world blocks -32 to 31, form the inner area; a block at x 40 lies in chunk 2 and
	/// counts as near the edge.
	/// </summary>
	public bool IsNearMapEdge()
	{
		if(!MonoInstance<World>.instance.isInBossStage)
		{
			return false;
		}
		Vector3i worldPos = (Vector3i)pos;
		worldPos.x += MonoInstance<World>.instance.centerAxis.x;
		worldPos.z += MonoInstance<World>.instance.centerAxis.z;
		int chunkX = worldPos.x >> 4;
		int chunkZ = worldPos.z >> 4;
		if(chunkX >= -2 && chunkX <= 1 && chunkZ >= -2 && chunkZ <= 1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Adds this frame's push velocity to the requested move, then pushes other entities by the
	/// same amount. A move of 0 with pushVelocity.x of 3 at 0.02 seconds becomes 0.06 on X.
	/// </summary>
	public override void MoveEntity(float x, float y, float z)
	{
		float deltaTime = Time.deltaTime;
		float moveX = x + pushVelocity.x * deltaTime;
		float moveY = y + pushVelocity.y * deltaTime;
		float moveZ = z + pushVelocity.z * deltaTime;
		base.MoveEntity(moveX, moveY, moveZ);
		PushEntity(moveX, moveY, moveZ);
	}

	public override void OnDamage(DamageType damageType, float amount)
	{
		OnDamage(damageType, amount, 0);
	}

	/// <summary>
	/// Ignored for tamed creatures, for fall damage, and for calls within DAMAGE_COOL_TIME of the
	/// last accepted hit. Damage is scaled by (25 - defense) / 25 and clamped at zero, so a defense
	/// of 5 turns 10 damage into 8.
	/// </summary>
	public override void OnDamage(DamageType damageType, float amount, int buffLevel)
	{
		if(isTamed || damageType == DamageType.Fall
			|| MonoInstance<TimeManager>.instance.time - lastDamageTime < DAMAGE_COOL_TIME)
		{
			return;
		}
		if((damageType & DamageType.Entity) == DamageType.Entity && isRidable)
		{
			tamingFavorability = 0.0f;
		}
		amount = Mathf.Max((MAX_ARMOR_VALUE - defense) / MAX_ARMOR_VALUE * amount, 0.0f);
		// A dead creature still loses favorability here but takes no further damage or effects.
		if(health <= 0.0f)
		{
			return;
		}

		// Only these types set the hit flag, restart the damage cool time, and can apply a frozen
		// or burning buff at the given level.
		if(damageType == DamageType.Fall || (damageType & DamageType.Entity) == DamageType.Entity || damageType == DamageType.Cactus)
		{
			if(maxRage > 0 && rage >= maxRage && (damageType & DamageType.Entity) == DamageType.Entity)
			{
				bevInputData.isHited = false;
			}
			else
			{
				bevInputData.isHited = true;
			}
			lastDamageTime = MonoInstance<TimeManager>.instance.time;
			if((damageType & DamageType.Frozen) == DamageType.Frozen)
			{
				buffController.SetBuff(BuffType.Frozen, buffLevel);
			}
			else if((damageType & DamageType.Burning) == DamageType.Burning)
			{
				buffController.SetBuff(BuffType.Burning, buffLevel);
			}
		}

		health = Mathf.Max(health - amount, 0.0f);
		// Boss health is shown as a fraction of maxHealth. At zero the bar is hidden, a kill
		// message is shown, the dungeon music stops and the dungeon success is reported.
		if(IsBoss() && MonoInstance<World>.instance.isInBossStage)
		{
			MonoInstance<GameSceneController>.instance.uiPlaying.SetBossHealth(health / maxHealth);
			if(health <= 0.0f)
			{
				MonoInstance<GameSceneController>.instance.uiPlaying.SetBossHealthVisibility(false);
				MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(GlobalStringManager.dict["kill_boss"], false);
				MonoInstance<AudioManager>.instance.StopDungeonMusic();
				Platform.FlurryDungeonSuccess(MonoInstance<World>.instance.dungeonIndex);
			}
		}
		// An entity hit the creature survives fills hatred and adds one rage.
		if((damageType & DamageType.Entity) == DamageType.Entity && health > 0.0f)
		{
			hatred = maxHatred;
			rage++;
		}
		if(health <= 0.0f && (damageType | DamageType.Cactus) != DamageType.Cactus)
		{
			AddKillCountRecord();
		}
		if(health > 0.0f)
		{
			MonoInstance<AudioManager>.instance.PlayAnimalAudio(hitAudio);
		}
		// The red hurt flash plays on every damage that gets this far, including the killing blow;
		// the hit sound plays only while the creature is alive.
		buffController.PlayAnimHurt();
	}

	/// <summary>
	/// A creature being ridden is not queued for recycling. When removeFromChunk is set, the saved
	/// chunk reference is cleared first.
	/// </summary>
	public override void Recycle(bool removeFromChunk = false)
	{
		if(removeFromChunk)
		{
			ResetSavedChunk();
		}
		if(!isRiding)
		{
			MonoInstance<AnimalCreator>.instance.AddRecycleRequest(this);
		}
	}

	/// <summary>
	/// Returns the creature to full health and default state for reuse, including full material
	/// lighting. It does this only in play mode.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		if(Application.isPlaying)
		{
			health = maxHealth;
			lastTimeTick = -1;
			bevInputData.Reset();
			isRiding = false;
			buffController.Reset();
			hatredRegulator.Reset();
			rage = 0;
			currentTamingProbability = initTamingProbability;
			clonedMaterial.SetFloat("_Light", 1.0f);
			if(clonedExtraMaterial != null)
			{
				clonedExtraMaterial.SetFloat("_Light", 1.0f);
			}
		}
	}

	/// <summary>
	/// Rebuilds the vertical bounds from pos and Height, which undoes the downward offset from
	/// SetRidden, and records the dismount time that CanBeRidden waits on.
	/// </summary>
	public void ResetRidden()
	{
		isRiding = false;
		aabb.MinY = pos.y;
		aabb.MaxY = pos.y + Height;
		RefreshAABB();
		lastDismountTime = MonoInstance<TimeManager>.instance.time;
	}

	public void ResumeAction()
	{
		isTutorialStop = false;
		animationController.PlayAnimWalk();
	}

	public void SetHealth(float newHealth)
	{
		health = newHealth;
	}

	/// <summary>
	/// Sets the _Light value of both materials from the block light at blockPos, mapped through
	/// World.lightValue. The previous value is kept when the block does not exist, sky light is
	/// pending, or the chunk mesh still needs generating.
	/// </summary>
	private void SetMaterialLight(Vector3i blockPos)
	{
		if(!MonoInstance<World>.instance.map.IsBlockExist(blockPos.x, blockPos.y, blockPos.z) || MonoInstance<World>.instance.NeedUpdateSkyLight)
		{
			return;
		}
		int chunkX = blockPos.x >> 4;
		int chunkZ = blockPos.z >> 4;
		if(MonoInstance<World>.instance.map.GetChunk(chunkX, chunkZ).needGenMesh)
		{
			return;
		}
		int lightValue = MonoInstance<World>.instance.map.GetBlockLightValue(blockPos.x, blockPos.y, blockPos.z);
		clonedMaterial.SetFloat("_Light", World.lightValue[lightValue]);
		if(clonedExtraMaterial != null)
		{
			clonedExtraMaterial.SetFloat("_Light", World.lightValue[lightValue]);
		}
	}

	public void SetRidden(EntityPlayer player)
	{
		isRiding = true;
		// The collision box is moved 300 units down; ResetRidden rebuilds it from pos.
		aabb.Offset(-Vector3.up * 300.0f);
		animationController.PlayAnimWalk();
	}

	public void SetTamingState(float favorability, int probability)
	{
		tamingFavorability = favorability;
		currentTamingProbability = probability;
	}

	protected virtual void SpawnFavorParticle()
	{
	}

	public void SpawnSmoke()
	{
		Vector3 smokePos = pos;
		smokePos.y += Height / 2.0f;
		MonoInstance<SimpleEffectPool>.instance.CreateSimple(SimpleEffectType.Smoke, smokePos);
	}

	/// <summary>
	/// The tree is built after bevInputData is filled with this entity and the player; Update
	/// evaluates and ticks it with that data.
	/// </summary>
	protected override void StartInternal()
	{
		base.StartInternal();
		canAutoSwing = true;
		bevInputData.entity = this;
		bevInputData.entityPlayer = MonoInstance<World>.instance.player;
		CreateBevTree();
	}

	/// <summary>
	/// Sets the flag that makes Update return before the behaviour tree runs. ResumeAction clears
	/// it and restarts the walk animation.
	/// </summary>
	public void StopAllAction(bool resetAnimation = false)
	{
		isTutorialStop = true;
		if(resetAnimation)
		{
			animationController.PlayAnimIdle();
		}
	}

	protected void Update()
	{
		Vector3i worldPos = (Vector3i)pos;
		worldPos.x += MonoInstance<World>.instance.centerAxis.x;
		worldPos.z += MonoInstance<World>.instance.centerAxis.z;

		// Outside loaded blocks the creature is frozen. Dark monsters are recycled there in
		// daytime, and any creature left farther than distanceXZToRecycle. Dragons are exempt
		// from this check.
		if(!MonoInstance<World>.instance.map.IsBlockExist(worldPos.x, worldPos.y, worldPos.z) && animalType != AnimalType.dragon)
		{
			if(isDarkMonster && !MonoInstance<DayNightCycleController>.instance.IsAtNight())
			{
				Recycle(false);
			}
			else if(GetDistanceFromPlayer() > AnimalCreator.distanceXZToRecycle)
			{
				Recycle(true);
			}
			return;
		}

		// While ridden, the creature only turns toward the main camera's yaw, at a lerp factor of
		// deltaTime times 5, and updates its lighting. The camera controller's rotation is saved
		// first and written back afterwards.
		if(isRiding)
		{
			Quaternion cameraRotation = MonoInstance<CameraController>.instance.transform.rotation;
			Quaternion targetRotation = Quaternion.Euler(0.0f, Camera.main.transform.eulerAngles.y, 0.0f);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 5.0f);
			MonoInstance<CameraController>.instance.transform.rotation = cameraRotation;
			SetMaterialLight(worldPos);
			return;
		}

		if(isTutorialStop)
		{
			return;
		}

		// A creature more than 50 blocks away, other than a boss or a daytime dark monster, stops
		// animating and runs only UpdateInternal instead of base Update, the tree and the buffs.
		if(GetDistanceFromPlayer() > 50.0f && !IsBoss()
			&& (!isDarkMonster || MonoInstance<DayNightCycleController>.instance.IsAtNight()))
		{
			animationController.StopAllAnimation();
			UpdateInternal();
			return;
		}

		base.Update();
		bevInputData.deltaTime = Time.deltaTime;
		if(bevRoot.Evaluate(bevInputData))
		{
			bevRoot.Tick(bevInputData, null);
		}
		// A frozen creature keeps only the SpeedReduce share of its horizontal velocity each
		// frame.
		if(buffController.GetBuff() == BuffType.Frozen)
		{
			velocity.x = velocity.x * buffController.SpeedReduce;
			velocity.z = velocity.z * buffController.SpeedReduce;
		}
		// Favorability decays at tamingFavorabilityReduceSpeed per second once feedTimeInterval
		// passes without food, and is clamped at zero.
		if(isRidable && !isTamed && MonoInstance<TimeManager>.instance.time - lastFeedTime > feedTimeInterval)
		{
			tamingFavorability -= tamingFavorabilityReduceSpeed * Time.deltaTime;
			if(tamingFavorability < 0.0f)
			{
				tamingFavorability = 0.0f;
			}
		}
		buffController.Update();
		// Hatred falls by hatredDecreasePerSecond once per regulator tick and does not go below
		// zero.
		if(hatred > 0 && hatredRegulator.IsReady(Time.deltaTime))
		{
			hatred = Mathf.Max(0, hatred - hatredDecreasePerSecond);
		}
		SetMaterialLight(worldPos);
	}
}
