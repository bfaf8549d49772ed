// Stand-in for the behaviour-tree library: runs the first child whose Evaluate is true.
namespace BehaviorTree
{
	public class BevNodePrioritySelector : BevNode
	{
		protected int currentSelectedIndex = -1;
		protected int lastSelectedIndex = -1;

		public BevNodePrioritySelector(BevNode parent) : base(parent)
		{
		}

		// Children are asked in the order they were added, every frame.
		protected override bool _DoEvaluate(object input)
		{
			currentSelectedIndex = -1;
			for(int i = 0; i < children.Count; i++)
			{
				if(children[i].Evaluate(input))
				{
					currentSelectedIndex = i;
					return true;
				}
			}
			return false;
		}

		protected override void _DoTransition(object input)
		{
			if(_CheckIndex(lastSelectedIndex))
			{
				children[lastSelectedIndex].Transition(input);
			}
			lastSelectedIndex = -1;
		}

		// A newly selected child makes the previously running one transition out first.
		protected override BevRunningStatus _DoTick(object input, object output)
		{
			BevRunningStatus status = BevRunningStatus.k_BRS_Finish;
			if(_CheckIndex(currentSelectedIndex) && currentSelectedIndex != lastSelectedIndex)
			{
				if(_CheckIndex(lastSelectedIndex))
				{
					children[lastSelectedIndex].Transition(input);
				}
				lastSelectedIndex = currentSelectedIndex;
			}
			if(_CheckIndex(lastSelectedIndex))
			{
				status = children[lastSelectedIndex].Tick(input, output);
				if(status != BevRunningStatus.k_BRS_Executing)
				{
					lastSelectedIndex = -1;
				}
			}
			return status;
		}
	}
}
