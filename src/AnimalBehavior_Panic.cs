using BehaviorTree;

/// <summary>
/// Runs right after a hit (isHited): the creature flinches before fleeing or fighting back.
/// </summary>
public class AnimalBehavior_Panic : BevNodeTerminal
{
	public AnimalBehavior_Panic(BevNode parentNode) : base(parentNode)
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
