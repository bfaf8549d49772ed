using BehaviorTree;

public class EntityHorse : EntityLiving
{
	protected override void AddExtraBevTreeNode()
	{
		BevNode bevNode = new AnimalBehavior_Panic(this.bevRoot);
		this.bevRoot.AddChildNode(bevNode);
		BevNode bevNode2 = new BevNodeLoopSelector(this.bevRoot, 3, true);
		this.bevRoot.AddChildNode(bevNode2);
		BevNode bevNode3 = new AnimalBehavior_Escape(bevNode2);
		bevNode2.AddChildNode(bevNode3);
		BevNodeWeightedRandomSelector bevNodeWeightedRandomSelector = new BevNodeWeightedRandomSelector(this.bevRoot);
		this.bevRoot.AddChildNode(bevNodeWeightedRandomSelector);
		BevNode bevNode4 = new AnimalBehavior_Wander(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(3f, 6f));
		// Wander weight 2 against idle 1 gives wander about two thirds of the picks.
		bevNodeWeightedRandomSelector.AddChildNode(bevNode4, 2f);
		BevNode bevNode5 = new AnimalBehavior_Idle(bevNodeWeightedRandomSelector, new UnityEngine.Vector2(2f, 4f), AnimalBehavior_Idle.IdleAnimationType.Idle);
		bevNodeWeightedRandomSelector.AddChildNode(bevNode5, 1f);
		// In the tutorial the tree is built but every action is stopped straight away, so the
		// horse stays still.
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
