/*
 * A leaf node that walks the animal in a random horizontal direction. On entry it picks a heading
 * from 0 to 360 degrees and a duration from wanderTimeRange. On each step it sets the X and Z
 * velocity from that heading and turns the body toward it. On exit, whether the node finished or
 * was cut short, it zeroes the horizontal velocity so the animal does not keep drifting.
 */
using UnityEngine;
using BehaviorTree;

/// <summary>
/// Walks in a random horizontal direction for a random time within wanderTimeRange.
/// </summary>
public class AnimalBehavior_Wander : BevNodeTerminal
{
	protected Vector2 wanderTimeRange;
	protected Vector3 direction;
	protected float timeFlag;
	protected float wanderTime;
	// Times the creature's walking speed.
	protected float speedRatio = 1.0f;

	public AnimalBehavior_Wander(BevNode parentNode, Vector2 wanderTimeRange) : base(parentNode)
	{
		this.wanderTimeRange = wanderTimeRange;
	}

	protected override void _DoEnter(object input)
	{
		BevInputData inputData = (BevInputData)input;
		// Rotating forward about Y gives a unit vector on the ground plane; at 90 degrees it is
		// (1, 0, 0).
		direction = Quaternion.Euler(0.0f, Random.Range(0.0f, 360.0f), 0.0f) * Vector3.forward;
		wanderTime = Random.Range(wanderTimeRange.x, wanderTimeRange.y);
		timeFlag = 0.0f;
		inputData.entity.animationController.PlayAnimWalk();
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		BevInputData inputData = (BevInputData)input;
		EntityLiving entity = inputData.entity;
		// The velocity is a unit vector times the speed, so the ground speed is moveSpeed times
		// speedRatio in every direction.
		entity.velocity.x = direction.x * entity.moveSpeed * speedRatio;
		entity.velocity.z = direction.z * entity.moveSpeed * speedRatio;
		// Each step turns a fraction of the way toward the heading; Quaternion.Lerp clamps that
		// fraction at 1, so a large deltaTime snaps straight to it.
		entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), inputData.deltaTime * entity.rotateSpeed);
		timeFlag += inputData.deltaTime;
		if(timeFlag > wanderTime)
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
