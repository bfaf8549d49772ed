using BehaviorTree;

/// <summary>
/// Runs away from the player after being hit.
/// </summary>
public class AnimalBehavior_Escape : BevNodeTerminal
{
	public AnimalBehavior_Escape(BevNode parentNode) : base(parentNode)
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
