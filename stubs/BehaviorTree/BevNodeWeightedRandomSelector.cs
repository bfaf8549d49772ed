// Stand-in for the behaviour-tree library: picks a child at random by weight, a new pick each time the previous one finishes.
using System.Collections.Generic;

namespace BehaviorTree
{
	// Ticks and transitions its pick as the priority selector does.
	public class BevNodeWeightedRandomSelector : BevNodePrioritySelector
	{
		// One weight per child, in the order of children.
		public List<float> weights = new List<float>();

		public BevNodeWeightedRandomSelector(BevNode parent) : base(parent)
		{
		}

		public override void AddChildNode(BevNode node)
		{
			AddChildNode(node, 1f);
		}

		public void AddChildNode(BevNode node, float weight)
		{
			base.AddChildNode(node);
			weights.Add(weight);
		}

		// The running child keeps running while its Evaluate holds; otherwise a child is drawn
		// among those whose Evaluate is true, with chance weight / sum of their weights.
		protected override bool _DoEvaluate(object input)
		{
			if(_CheckIndex(lastSelectedIndex) && children[lastSelectedIndex].Evaluate(input))
			{
				currentSelectedIndex = lastSelectedIndex;
				return true;
			}
			currentSelectedIndex = -1;
			List<int> candidates = new List<int>();
			float total = 0f;
			for(int i = 0; i < children.Count; i++)
			{
				if(i != lastSelectedIndex && weights[i] > 0f && children[i].Evaluate(input))
				{
					candidates.Add(i);
					total += weights[i];
				}
			}
			if(candidates.Count == 0)
			{
				return false;
			}
			float pick = UnityEngine.Random.value * total;
			currentSelectedIndex = candidates[candidates.Count - 1];
			for(int i = 0; i < candidates.Count; i++)
			{
				pick -= weights[candidates[i]];
				if(pick < 0f)
				{
					currentSelectedIndex = candidates[i];
					break;
				}
			}
			return true;
		}
	}
}
