using BehaviorTree;

/// <summary>
/// Children are added in priority order: panic, sun escape, magic attack, cooldown, move to target,
/// then random wander or idle.
/// </summary>
public class EntityHag : EntityLiving
{
	protected override void AddExtraBevTreeNode()
	{
		BevNode bevNode = new AnimalBehavior_Panic(this.bevRoot);
		this.bevRoot.AddChildNode(bevNode);
		this.bevRoot.AddChildNode(new AnimalBehavior_EscapeForSunLight(this.bevRoot));
		// The target is null here and is left for the attack node to find.
		BevNode bevNode2 = new AnimalBehavior_MagicAttackTarget(this.bevRoot, null, this.attackDuration, this.cooltime);
		this.bevRoot.AddChildNode(bevNode2);
		BevNode bevNode3 = new AnimalBehavior_CoolDown(this.bevRoot);
		this.bevRoot.AddChildNode(bevNode3);
		BevNode bevNode4 = new AnimalBehavior_MoveToTarget(this.bevRoot, null);
		this.bevRoot.AddChildNode(bevNode4);
		BevNodeWeightedRandomSelector bevNodeWeightedRandomSelector = new BevNodeWeightedRandomSelector(this.bevRoot);
		this.bevRoot.AddChildNode(bevNodeWeightedRandomSelector);
		BevNode bevNode5 = new AnimalBehavior_Wander(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(3f, 6f));
		// Wander weight 2 against idle 1 gives wander about two thirds of the picks.
		bevNodeWeightedRandomSelector.AddChildNode(bevNode5, 2f);
		BevNode bevNode6 = new AnimalBehavior_Idle(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(2f, 4f), AnimalBehavior_Idle.IdleAnimationType.Idle);
		bevNodeWeightedRandomSelector.AddChildNode(bevNode6, 1f);
	}
}
