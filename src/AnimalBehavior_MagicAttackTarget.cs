using BehaviorTree;

/// <summary>
/// Casts a magic projectile at the target (the player when target is null), then waits cooltime.
/// </summary>
public class AnimalBehavior_MagicAttackTarget : BevNodeTerminal
{
	protected Entity target;
	protected float attackDuration;
	protected float cooltime;

	public AnimalBehavior_MagicAttackTarget(BevNode parentNode, Entity target, float attackDuration, float cooltime) : base(parentNode)
	{
		this.target = target;
		this.attackDuration = attackDuration;
		this.cooltime = cooltime;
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
