/*
 * Sets up the hen's extra behaviour nodes and its favour effect. The root gets a panic node and a
 * loop selector wrapping an escape node. After those comes a weighted random selector over wander,
 * idle and eat nodes. SpawnFavorParticle shows a Love effect at particleSpawnPos.
 */
using BehaviorTree;

public class EntityHen : EntityLiving
{
	protected override void AddExtraBevTreeNode()
	{
		BevNode panicNode = new AnimalBehavior_Panic(this.bevRoot);
		this.bevRoot.AddChildNode(panicNode);
		BevNode escapeLoopNode = new BevNodeLoopSelector(this.bevRoot, 3, true);
		this.bevRoot.AddChildNode(escapeLoopNode);
		BevNode escapeNode = new AnimalBehavior_Escape(escapeLoopNode);
		escapeLoopNode.AddChildNode(escapeNode);
		BevNodeWeightedRandomSelector bevNodeWeightedRandomSelector = new BevNodeWeightedRandomSelector(this.bevRoot);
		this.bevRoot.AddChildNode(bevNodeWeightedRandomSelector);
		BevNode wanderNode = new AnimalBehavior_Wander(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(3f, 6f));
		// Weights 9, 3 and 1 sum to 13, giving wander 9 of 13 shares, idle 3 and eat 1.
		bevNodeWeightedRandomSelector.AddChildNode(wanderNode, 9f);
		BevNode idleNode = new AnimalBehavior_Idle(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(2f, 4f), AnimalBehavior_Idle.IdleAnimationType.Idle);
		bevNodeWeightedRandomSelector.AddChildNode(idleNode, 3f);
		// Eating is an idle node with the Eat animation and a shorter 2.2 to 2.5 range.
		BevNode eatNode = new AnimalBehavior_Idle(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(2.2f, 2.5f), AnimalBehavior_Idle.IdleAnimationType.Eat);
		bevNodeWeightedRandomSelector.AddChildNode(eatNode, 1f);
	}

	protected override void SpawnFavorParticle()
	{
		MonoInstance<SimpleEffectPool>.instance.CreateSimple(SimpleEffectType.Love, this.particleSpawnPos);
	}
}
