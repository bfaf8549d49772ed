using UnityEngine;
using BehaviorTree;

/// <summary>
/// Casts a magic projectile at the target (the player when target is null), then waits cooltime.
/// The attack lasts attackDuration; the shot leaves hitTime seconds into it.
/// </summary>
public class AnimalBehavior_MagicAttackTarget : BevNodeTerminal
{
	public const float ATTACK_RANGE = 10.0f;
	private const float MAGIC_SPEED = 8.0f;

	protected Entity target;
	protected float attackDuration;
	protected float cooltime;
	protected float timeFlag;
	protected bool isAttacking;
	protected bool hasFired;

	public AnimalBehavior_MagicAttackTarget(BevNode parentNode, Entity target, float attackDuration, float cooltime) : base(parentNode)
	{
		this.target = target;
		this.attackDuration = attackDuration;
		this.cooltime = cooltime;
	}

	protected override bool _DoEvaluate(object input)
	{
		if(isAttacking)
		{
			return true;
		}
		BevInputData inputData = (BevInputData)input;
		Entity currentTarget = GetTarget(target, inputData);
		return currentTarget != null
			&& Vector3.Distance(inputData.entity.pos, currentTarget.pos) <= ATTACK_RANGE
			&& MonoInstance<TimeManager>.instance.time - inputData.lastAttackTime >= cooltime
			&& inputData.entity.CheckAttack(currentTarget);
	}

	protected override void _DoEnter(object input)
	{
		BevInputData inputData = (BevInputData)input;
		isAttacking = true;
		hasFired = false;
		timeFlag = 0.0f;
		inputData.entity.velocity.x = 0.0f;
		inputData.entity.velocity.z = 0.0f;
		inputData.entity.animationController.PlayAnimAttack();
		MonoInstance<AudioManager>.instance.PlayAnimalAudio(inputData.entity.attackAudio);
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		BevInputData inputData = (BevInputData)input;
		EntityLiving entity = inputData.entity;
		Entity currentTarget = GetTarget(target, inputData);
		if(currentTarget == null)
		{
			return BevRunningStatus.k_BRS_Finish;
		}
		Face(inputData, currentTarget);
		timeFlag += inputData.deltaTime;
		if(!hasFired && timeFlag >= Mathf.Min(entity.hitTime, attackDuration))
		{
			hasFired = true;
			Vector3 from = entity.pos + Vector3.up * entity.Height * 0.75f;
			Vector3 to = currentTarget.pos + Vector3.up * currentTarget.Height * 0.5f;
			Quaternion rotation = Quaternion.LookRotation(to - from);
			MonoInstance<ProjectileFactory>.instance.AddCreateRequest(new ProjectileCreateRequest(GetProjectileType(entity.animalType),
				from, rotation, MAGIC_SPEED, entity.damage, Entity.CollideLayer.All, entity.pos));
		}
		if(hasFired && timeFlag >= attackDuration)
		{
			return BevRunningStatus.k_BRS_Finish;
		}
		return BevRunningStatus.k_BRS_Executing;
	}

	protected override void _DoExit(object input, BevRunningStatus exitID)
	{
		// An interrupted attack counts too, so the cool time follows either way.
		isAttacking = false;
		((BevInputData)input).lastAttackTime = MonoInstance<TimeManager>.instance.time;
	}

	/// <summary>
	/// The target, or the player when it is null; null when the target is a dead player.
	/// </summary>
	public static Entity GetTarget(Entity target, BevInputData inputData)
	{
		Entity result = target != null ? target : inputData.entityPlayer;
		EntityPlayer player = result as EntityPlayer;
		if(result == null || (player != null && player.IsDead))
		{
			return null;
		}
		return result;
	}

	/// <summary>
	/// Turns the entity toward the target on the horizontal plane.
	/// </summary>
	public static void Face(BevInputData inputData, Entity currentTarget)
	{
		Vector3 direction = currentTarget.pos - inputData.entity.pos;
		direction.y = 0.0f;
		if(direction.magnitude > 0.01f)
		{
			inputData.entity.transform.rotation = Quaternion.Lerp(inputData.entity.transform.rotation, Quaternion.LookRotation(direction), inputData.deltaTime * inputData.entity.rotateSpeed);
		}
	}

	// The magic each caster throws.
	private static ProjectileType GetProjectileType(AnimalType animalType)
	{
		switch(animalType)
		{
			case AnimalType.snowman:
				return ProjectileType.Snowball;
			case AnimalType.dragon:
				return ProjectileType.DragonFire;
			default:
				return ProjectileType.HagMagic;
		}
	}
}
