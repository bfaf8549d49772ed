using BehaviorTree;

/// <summary>
/// Runs while the creature carries the Sleep buff: it stands still until the buff ends.
/// </summary>
public class AnimalBehavior_Sleep : BevNodeTerminal
{
	public AnimalBehavior_Sleep(BevNode parentNode) : base(parentNode)
	{
	}

	protected override bool _DoEvaluate(object input)
	{
		return ((BevInputData)input).entity.buffController.GetBuff() == BuffType.Sleep;
	}

	protected override void _DoEnter(object input)
	{
		((BevInputData)input).entity.animationController.StopAllAnimation();
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		EntityLiving entity = ((BevInputData)input).entity;
		entity.velocity.x = 0.0f;
		entity.velocity.z = 0.0f;
		return BevRunningStatus.k_BRS_Executing;
	}
}
