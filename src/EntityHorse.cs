/*
 * Builds the horse's extra behaviour tree. It has a panic node, a loop selector wrapping an escape
 * node, and a weighted random selector favouring wander 2 to 1 over idle. SpawnFavorParticle shows
 * a Love effect at particleSpawnPos.
 */
using BehaviorTree;

public class EntityHorse : EntityLiving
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
		bevNodeWeightedRandomSelector.AddChildNode(wanderNode, 2f);
		BevNode idleNode = new AnimalBehavior_Idle(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(2f, 4f), AnimalBehavior_Idle.IdleAnimationType.Idle);
		bevNodeWeightedRandomSelector.AddChildNode(idleNode, 1f);
		// In the tutorial world every action is stopped right after the tree is built.
		if (MonoInstance<World>.instance.isTutorial)
		{
			this.StopAllAction(true);
		}
	}

	protected override void SpawnFavorParticle()
	{
		MonoInstance<SimpleEffectPool>.instance.CreateSimple(SimpleEffectType.Love, this.particleSpawnPos);
	}
}
