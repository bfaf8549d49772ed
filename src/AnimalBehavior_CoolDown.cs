using BehaviorTree;

/// <summary>
/// Waits out the attack cool time after an attack.
/// </summary>
public class AnimalBehavior_CoolDown : BevNodeTerminal
{
	public AnimalBehavior_CoolDown(BevNode parentNode) : base(parentNode)
	{
	}

	protected override bool _DoEvaluate(object input)
	{
		throw new System.NotImplementedException();
	}

	protected override void _DoEnter(object input)
	{
		throw new System.NotImplementedException();
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		throw new System.NotImplementedException();
	}
}
