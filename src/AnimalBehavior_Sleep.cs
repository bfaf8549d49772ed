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
