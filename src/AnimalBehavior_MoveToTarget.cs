/*
 * Moves a creature toward the target that AnimalBehavior_MagicAttackTarget.GetTarget resolves,
 * calling it again on every evaluate and execute. Evaluation tests the full 3D distance; execution
 * steers on the horizontal distance only and finishes when the target is gone or close.
 */
using UnityEngine;
using BehaviorTree;

/// <summary>
/// Walks toward the target (the player when target is null) once it is within SIGHT_RANGE, until
/// it is STOP_RANGE away; the attack nodes before it take over when the target is in attack range.
/// </summary>
public class AnimalBehavior_MoveToTarget : BevNodeTerminal
{
	private const float SIGHT_RANGE = 16.0f;
	private const float STOP_RANGE = 2.0f;

	protected Entity target;

	public AnimalBehavior_MoveToTarget(BevNode parentNode, Entity target) : base(parentNode)
	{
		this.target = target;
	}

	protected override bool _DoEvaluate(object input)
	{
		BevInputData inputData = (BevInputData)input;
		Entity currentTarget = AnimalBehavior_MagicAttackTarget.GetTarget(target, inputData);
		if(currentTarget == null)
		{
			return false;
		}
		float distance = Vector3.Distance(inputData.entity.pos, currentTarget.pos);
		// For example, 10 units passes, while 1.5 or 20 fails.
		return distance > STOP_RANGE && distance <= SIGHT_RANGE;
	}

	protected override void _DoEnter(object input)
	{
		((BevInputData)input).entity.animationController.PlayAnimWalk();
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		BevInputData inputData = (BevInputData)input;
		EntityLiving entity = inputData.entity;
		Entity currentTarget = AnimalBehavior_MagicAttackTarget.GetTarget(target, inputData);
		if(currentTarget == null)
		{
			return BevRunningStatus.k_BRS_Finish;
		}
		Vector3 direction = currentTarget.pos - entity.pos;
		// Height is dropped, so a target 1 across and 5 up passes evaluation (3D distance about
		// 5.1) but finishes at once here.
		direction.y = 0.0f;
		if(direction.magnitude <= STOP_RANGE)
		{
			return BevRunningStatus.k_BRS_Finish;
		}
		direction.Normalize();
		// Only x and z are set, and y is left as it was.
		entity.velocity.x = direction.x * entity.moveSpeed;
		entity.velocity.z = direction.z * entity.moveSpeed;
		AnimalBehavior_MagicAttackTarget.Face(inputData, currentTarget);
		return BevRunningStatus.k_BRS_Executing;
	}

	protected override void _DoExit(object input, BevRunningStatus exitID)
	{
		BevInputData inputData = (BevInputData)input;
		// This clears the walking speed so the creature stops when the node ends or is
		// interrupted.
		inputData.entity.velocity.x = 0.0f;
		inputData.entity.velocity.z = 0.0f;
	}
}
