/*
 * Builds the extra behaviour tree for this living entity. Panic, sunlight-escape, magic-attack,
 * cool-down and move-to-target nodes are added to the root in that order. They are followed by a
 * weighted random selector that chooses between wandering and idling.
 */
using BehaviorTree;

public class EntityHag : EntityLiving
{
	protected override void AddExtraBevTreeNode()
	{
		BevNode panicNode = new AnimalBehavior_Panic(this.bevRoot);
		this.bevRoot.AddChildNode(panicNode);
		this.bevRoot.AddChildNode(new AnimalBehavior_EscapeForSunLight(this.bevRoot));
		// The attack node gets null as its second argument, plus the inherited attackDuration and
		// cooltime values.
		BevNode magicAttackNode = new AnimalBehavior_MagicAttackTarget(this.bevRoot, null, this.attackDuration, this.cooltime);
		this.bevRoot.AddChildNode(magicAttackNode);
		BevNode coolDownNode = new AnimalBehavior_CoolDown(this.bevRoot);
		this.bevRoot.AddChildNode(coolDownNode);
		BevNode moveToTargetNode = new AnimalBehavior_MoveToTarget(this.bevRoot, null);
		this.bevRoot.AddChildNode(moveToTargetNode);
		BevNodeWeightedRandomSelector bevNodeWeightedRandomSelector = new BevNodeWeightedRandomSelector(this.bevRoot);
		this.bevRoot.AddChildNode(bevNodeWeightedRandomSelector);
		BevNode wanderNode = new AnimalBehavior_Wander(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(3f, 6f));
		// Wander is weighted 2 against idle's 1.
		bevNodeWeightedRandomSelector.AddChildNode(wanderNode, 2f);
		BevNode idleNode = new AnimalBehavior_Idle(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(2f, 4f), AnimalBehavior_Idle.IdleAnimationType.Idle);
		bevNodeWeightedRandomSelector.AddChildNode(idleNode, 1f);
	}
}
