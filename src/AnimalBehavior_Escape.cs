using UnityEngine;
using BehaviorTree;

/// <summary>
/// Runs away from the player after being hit, while its hatred lasts.
/// </summary>
public class AnimalBehavior_Escape : BevNodeTerminal
{
	// Each round runs 1 to 2 s at twice the walking speed, up to 40 degrees off the straight line
	// away from the player.
	protected float runSpeedRatio = 2.0f;
	private const float MAX_TURN = 40.0f;

	protected Vector3 direction;
	protected float timeFlag;
	protected float escapeTime;

	public AnimalBehavior_Escape(BevNode parentNode) : base(parentNode)
	{
	}

	protected override bool _DoEvaluate(object input)
	{
		BevInputData inputData = (BevInputData)input;
		return inputData.entity.hatred > 0 && inputData.entityPlayer != null;
	}

	protected override void _DoEnter(object input)
	{
		BevInputData inputData = (BevInputData)input;
		direction = Quaternion.Euler(0.0f, Random.Range(-MAX_TURN, MAX_TURN), 0.0f) * AnimalBehavior_Panic.AwayFrom(inputData.entity, inputData.entityPlayer);
		escapeTime = Random.Range(1.0f, 2.0f);
		timeFlag = 0.0f;
		inputData.entity.animationController.PlayAnimRun();
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		BevInputData inputData = (BevInputData)input;
		EntityLiving entity = inputData.entity;
		entity.velocity.x = direction.x * entity.moveSpeed * runSpeedRatio;
		entity.velocity.z = direction.z * entity.moveSpeed * runSpeedRatio;
		entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), inputData.deltaTime * entity.rotateSpeed);
		timeFlag += inputData.deltaTime;
		if(timeFlag > escapeTime)
		{
			return BevRunningStatus.k_BRS_Finish;
		}
		return BevRunningStatus.k_BRS_Executing;
	}

	protected override void _DoExit(object input, BevRunningStatus exitID)
	{
		BevInputData inputData = (BevInputData)input;
		inputData.entity.velocity.x = 0.0f;
		inputData.entity.velocity.z = 0.0f;
	}
}
