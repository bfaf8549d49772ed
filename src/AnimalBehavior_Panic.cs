using UnityEngine;
using BehaviorTree;

/// <summary>
/// Runs right after a hit (isHited): the creature flinches before fleeing or fighting back.
/// </summary>
public class AnimalBehavior_Panic : BevNodeTerminal
{
	// How long the flinch lasts, and how fast the hit throws the creature back from the player.
	private const float PANIC_TIME = 0.5f;
	private const float KNOCK_BACK_SPEED = 4.0f;

	protected float timeFlag;
	protected bool isPanicking;
	protected Vector3 direction;

	public AnimalBehavior_Panic(BevNode parentNode) : base(parentNode)
	{
	}

	protected override bool _DoEvaluate(object input)
	{
		return ((BevInputData)input).isHited || isPanicking;
	}

	protected override void _DoEnter(object input)
	{
		isPanicking = true;
		Flinch((BevInputData)input);
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		BevInputData inputData = (BevInputData)input;
		if(inputData.isHited)
		{
			// Another hit during the flinch starts it over.
			Flinch(inputData);
		}
		inputData.entity.velocity.x = direction.x * KNOCK_BACK_SPEED;
		inputData.entity.velocity.z = direction.z * KNOCK_BACK_SPEED;
		timeFlag += inputData.deltaTime;
		if(timeFlag > PANIC_TIME)
		{
			return BevRunningStatus.k_BRS_Finish;
		}
		return BevRunningStatus.k_BRS_Executing;
	}

	protected override void _DoExit(object input, BevRunningStatus exitID)
	{
		BevInputData inputData = (BevInputData)input;
		isPanicking = false;
		inputData.entity.velocity.x = 0.0f;
		inputData.entity.velocity.z = 0.0f;
	}

	private void Flinch(BevInputData inputData)
	{
		inputData.isHited = false;
		timeFlag = 0.0f;
		direction = AwayFrom(inputData.entity, inputData.entityPlayer);
		inputData.entity.animationController.PlayAnimHited();
	}

	/// <summary>
	/// The horizontal direction from the player to the entity (a random one when they overlap).
	/// </summary>
	public static Vector3 AwayFrom(EntityLiving entity, Entity player)
	{
		Vector3 away = player != null ? entity.pos - player.pos : Vector3.zero;
		away.y = 0.0f;
		if(away.magnitude < 0.01f)
		{
			return Quaternion.Euler(0.0f, Random.Range(0.0f, 360.0f), 0.0f) * Vector3.forward;
		}
		return away.normalized;
	}
}
