using UnityEngine;

/// <summary>
/// The player's body: skills, hunger, gain buffs, riding and the first-person camera.
/// </summary>
public class EntityPlayer : Entity
{
	/// <summary>
	/// Deaths so far in this session; the revive offer ends at the third.
	/// </summary>
	public static int DeadNumber;

	private const float WALK_SPEED = 4.3f;
	private const float JUMP_SPEED = 8.5f;
	private const float SWIM_UP_SPEED = 3f;
	/// <summary>
	/// Armour scales damage as a creature's defense does: defense 5 of 25 leaves 80%.
	/// </summary>
	private const float MAX_ARMOR_VALUE = 25f;

	public Transform trCamera;
	public NewUIPlayerStatus uiPlayerStatus;

	public SkillManager skillManager;
	public HungerController hungerController;
	public EntityPlayerBuffController buffController;
	public ArmorManager armorManager;

	public bool isRiding;
	public bool forbidPortal;

	public float maxHealth = 20f;
	public float health = 20f;
	/// <summary>
	/// The joystick: x to the right, y forward, length up to 1 (set by InputHandler).
	/// </summary>
	public Vector2 moveInput;
	public bool jumpRequested;
	private EntityLiving ridingEntity;

	protected override void AwakeInternal()
	{
		base.AwakeInternal();
		skillManager = new SkillManager();
		hungerController = new HungerController();
		hungerController.Reset(HungerController.MAX_FOOD_LEVEL, 5f, 0f);
		buffController = new EntityPlayerBuffController(this);
		if (moveSpeed <= 0f)
		{
			moveSpeed = WALK_SPEED;
		}
	}

	public bool IsDead
	{
		get
		{
			return health <= 0f;
		}
	}

	public bool IsFullHealth
	{
		get
		{
			return health >= maxHealth;
		}
	}

	public float GetHealth()
	{
		return health;
	}

	/// <summary>
	/// Walks by the joystick along the camera's heading, jumps (or swims up) when asked, and
	/// keeps a ridden creature under the player.
	/// </summary>
	protected override void UpdateInternal()
	{
		if (IsDead)
		{
			velocity.x = velocity.z = 0f;
			return;
		}
		float yaw = trCamera != null ? trCamera.eulerAngles.y : transform.eulerAngles.y;
		Vector3 forward = Quaternion.Euler(0f, yaw, 0f) * Vector3.forward;
		Vector3 right = Quaternion.Euler(0f, yaw, 0f) * Vector3.right;
		Vector2 input = moveInput.magnitude > 1f ? moveInput.normalized : moveInput;
		float speed = isRiding && ridingEntity != null ? Mathf.Max(ridingEntity.ridingSpeedForward, moveSpeed) : moveSpeed;
		if (isInWater)
		{
			speed *= 0.5f;
		}
		HandHolder hand = MonoInstance<World>.instance != null ? MonoInstance<World>.instance.handHolder : null;
		if (hand != null && hand.state != null && hand.state.NeedReduceSpeed())
		{
			speed *= 0.3f;
		}
		Vector3 move = (right * input.x + forward * input.y) * speed;
		velocity.x = move.x;
		velocity.z = move.z;
		if (jumpRequested)
		{
			if (isInWater)
			{
				velocity.y = SWIM_UP_SPEED;
			}
			else if (isGrounded)
			{
				velocity.y = JUMP_SPEED;
				isGrounded = false;
			}
		}
		buffController.Update();
		hungerController.Update(this);
	}

	/// <summary>
	/// After the physics step the ridden creature follows.
	/// </summary>
	void LateUpdate()
	{
		if (isRiding && ridingEntity != null)
		{
			ridingEntity.pos = pos;
		}
	}

	/// <summary>
	/// The player walks through creatures, pushing them aside.
	/// </summary>
	public override void MoveEntity(float x, float y, float z)
	{
		base.MoveEntity(x, y, z);
		PushEntity(x, y, z);
	}

	public override void OnDamage(DamageType damageType, float amount)
	{
		if (IsDead || amount <= 0f || (damageType == DamageType.Fall && isRiding))
		{
			return;
		}
		amount = buffController.ReduceDamage(amount);
		// The worn armour takes off its share and wears a little with each hit.
		amount = Mathf.Max((MAX_ARMOR_VALUE - armorManager.GetTotalArmorDefense()) / MAX_ARMOR_VALUE * amount, 0f);
		armorManager.ReduceDurability();
		health = Mathf.Max(health - amount, 0f);
		if (IsDead)
		{
			DeadNumber++;
			StopMove();
			if (isRiding)
			{
				Dismount();
			}
			MonoInstance<GameSceneController>.instance.ShowDeadScreen();
		}
	}

	/// <summary>
	/// The creature keeps its place under the player, who moves at its speed until dismounting.
	/// </summary>
	public void Mount(EntityLiving entity, bool byPlayer)
	{
		if (isRiding || entity == null || !entity.CanBeRidden())
		{
			return;
		}
		ridingEntity = entity;
		isRiding = true;
		entity.SetRidden(this);
		pos = entity.pos;
		RefreshAABB();
	}

	public void Dismount()
	{
		if (!isRiding)
		{
			return;
		}
		isRiding = false;
		if (ridingEntity != null)
		{
			ridingEntity.pos = pos;
			ridingEntity.ResetRidden();
		}
		ridingEntity = null;
	}

	/// <summary>
	/// The bare hand hits for 1, plus what the held item adds.
	/// </summary>
	public float GetDamage()
	{
		float damage = 1f;
		HandHolder hand = MonoInstance<World>.instance != null ? MonoInstance<World>.instance.handHolder : null;
		if (hand != null && hand.state != null)
		{
			damage += hand.state.GetAdditionDamage();
		}
		return damage;
	}

	/// <summary>
	/// The direction the player looks in: the camera's rotation.
	/// </summary>
	public Quaternion GetRotation()
	{
		return trCamera.rotation;
	}

	public void SetRotation(Quaternion rotation)
	{
		trCamera.rotation = rotation;
	}

	/// <summary>
	/// Actions tire the player: they add to the hunger's exhaustion.
	/// </summary>
	public void OnActionComplete(PlayerAction action, float amount)
	{
		hungerController.AddExhaustion((action == PlayerAction.Dig ? 0.025f : 0.3f) * amount);
	}

	public void OnRecoveryAll()
	{
		health = maxHealth;
		hungerController.Reset(HungerController.MAX_FOOD_LEVEL, 5f, 0f);
	}

	/// <summary>
	/// Lets the portals act on the player again after a transport.
	/// </summary>
	public void ResetOnPortalState()
	{
		forbidPortal = false;
		StopMove();
		velocity = Vector3.zero;
	}

	public void StopMove()
	{
		moveInput = Vector2.zero;
		jumpRequested = false;
		velocity.x = 0f;
		velocity.z = 0f;
	}
}
