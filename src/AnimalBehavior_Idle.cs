/*
 * A leaf node that stops the animal and plays its idle or eat animation for a random duration. The
 * duration is drawn from idleTimeRange each time the node is entered. It counts up by the input's
 * deltaTime until that duration has passed.
 */
using UnityEngine;
using BehaviorTree;

/// <summary>
/// Stands still for a random time within idleTimeRange, playing the idle or the eat animation.
/// </summary>
public class AnimalBehavior_Idle : BevNodeTerminal
{
	public enum IdleAnimationType
	{
		Idle,
		Eat
	}

	protected Vector2 idleTimeRange;
	protected IdleAnimationType animationType;
	/// <summary>
	/// Seconds spent idling since the last entry, reset to 0 there.
	/// </summary>
	protected float timeFlag;
	protected float idleTime;

	public AnimalBehavior_Idle(BevNode parentNode, Vector2 idleTimeRange, IdleAnimationType animationType) : base(parentNode)
	{
		this.idleTimeRange = idleTimeRange;
		this.animationType = animationType;
	}

	protected override void _DoEnter(object input)
	{
		BevInputData inputData = (BevInputData)input;
		// The float overload of Random.Range treats x as the minimum and y as the maximum, both
		// inclusive, so a range of (2, 5) idles between 2 and 5 seconds.
		idleTime = Random.Range(idleTimeRange.x, idleTimeRange.y);
		timeFlag = 0.0f;
		inputData.entity.velocity.x = 0.0f;
		inputData.entity.velocity.z = 0.0f;
		if(animationType == IdleAnimationType.Eat)
		{
			inputData.entity.animationController.PlayAnimEat();
		}
		else
		{
			inputData.entity.animationController.PlayAnimIdle();
		}
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		BevInputData inputData = (BevInputData)input;
		timeFlag += inputData.deltaTime;
		// The comparison is strict, so the node still reports Executing on a step where timeFlag
		// equals idleTime exactly.
		if(timeFlag > idleTime)
		{
			return BevRunningStatus.k_BRS_Finish;
		}
		return BevRunningStatus.k_BRS_Executing;
	}
}
