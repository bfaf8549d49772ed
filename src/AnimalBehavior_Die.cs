using UnityEngine;
using BehaviorTree;

/// <summary>
/// Runs once health is gone: plays the death animation, drops loot, gives experience and recycles
/// the body.
/// </summary>
public class AnimalBehavior_Die : BevNodeTerminal
{
	protected float timeFlag;
	protected bool isRecycled;

	public AnimalBehavior_Die(BevNode parentNode) : base(parentNode)
	{
	}

	protected override bool _DoEvaluate(object input)
	{
		return ((BevInputData)input).entity.GetHealth() <= 0.0f;
	}

	protected override void _DoEnter(object input)
	{
		EntityLiving entity = ((BevInputData)input).entity;
		timeFlag = 0.0f;
		isRecycled = false;
		entity.velocity.x = 0.0f;
		entity.velocity.z = 0.0f;
		entity.animationController.PlayDieAnim();
		MonoInstance<AudioManager>.instance.PlayAnimalAudio(entity.deathAudio);
		entity.DropItems();
		entity.AddPlayerExperience();
	}

	// The body lies for disappearTime, then goes up in smoke and back to the pool. The node keeps
	// running until the pool takes the creature, so the loot is dropped only once.
	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		BevInputData inputData = (BevInputData)input;
		EntityLiving entity = inputData.entity;
		entity.velocity.x = 0.0f;
		entity.velocity.z = 0.0f;
		timeFlag += inputData.deltaTime;
		if(!isRecycled && timeFlag > entity.disappearTime)
		{
			isRecycled = true;
			entity.SpawnSmoke();
			entity.Recycle(true);
		}
		return BevRunningStatus.k_BRS_Executing;
	}
}
