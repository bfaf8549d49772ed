using BehaviorTree;

/// <summary>
/// Dark monsters caught in daylight look for shade.
/// </summary>
public class AnimalBehavior_EscapeForSunLight : BevNodeTerminal
{
	public AnimalBehavior_EscapeForSunLight(BevNode parentNode) : base(parentNode)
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
