using BehaviorTree;

/// <summary>
/// Walks toward the target (the player when target is null) until it is in attack range.
/// </summary>
public class AnimalBehavior_MoveToTarget : BevNodeTerminal
{
	protected Entity target;

	public AnimalBehavior_MoveToTarget(BevNode parentNode, Entity target) : base(parentNode)
	{
		this.target = target;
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
