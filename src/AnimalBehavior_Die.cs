using BehaviorTree;

/// <summary>
/// Runs once health is gone: plays the death animation, drops loot, gives experience and recycles
/// the body.
/// </summary>
public class AnimalBehavior_Die : BevNodeTerminal
{
	public AnimalBehavior_Die(BevNode parentNode) : base(parentNode)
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
