/*
 * A behaviour-tree leaf that holds an animal in place after an attack. It qualifies only while a
 * target exists, the cool time since lastAttackTime has not run out, and the target is within
 * ATTACK_RANGE. On entry it stops horizontal movement and plays idle, then turns to face the
 * target on each step. It finishes as soon as the target is gone or the cool time ends. Range is
 * checked only when the node is evaluated, not while it runs.
 */
using BehaviorTree;

/// <summary>
/// Waits out the attack cool time after an attack, facing the target while it stays in range.
/// </summary>
public class AnimalBehavior_CoolDown : BevNodeTerminal
{
	public AnimalBehavior_CoolDown(BevNode parentNode) : base(parentNode)
	{
	}

	protected override bool _DoEvaluate(object input)
	{
		BevInputData inputData = (BevInputData)input;
		Entity target = AnimalBehavior_MagicAttackTarget.GetTarget(null, inputData);
		return target != null && IsCooling(inputData)
			&& UnityEngine.Vector3.Distance(inputData.entity.pos, target.pos) <= AnimalBehavior_MagicAttackTarget.ATTACK_RANGE;
	}

	protected override void _DoEnter(object input)
	{
		BevInputData inputData = (BevInputData)input;
		// Only X and Z are cleared, so vertical motion such as falling is kept.
		inputData.entity.velocity.x = 0.0f;
		inputData.entity.velocity.z = 0.0f;
		inputData.entity.animationController.PlayAnimIdle();
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		BevInputData inputData = (BevInputData)input;
		Entity target = AnimalBehavior_MagicAttackTarget.GetTarget(null, inputData);
		if(target == null || !IsCooling(inputData))
		{
			return BevRunningStatus.k_BRS_Finish;
		}
		AnimalBehavior_MagicAttackTarget.Face(inputData, target);
		return BevRunningStatus.k_BRS_Executing;
	}

	private static bool IsCooling(BevInputData inputData)
	{
		// With cooltime 2 and lastAttackTime 10, times from 10 up to just under 12 count as
		// cooling, and at 12 the cooling is over.
		return MonoInstance<TimeManager>.instance.time - inputData.lastAttackTime < inputData.entity.cooltime;
	}
}
