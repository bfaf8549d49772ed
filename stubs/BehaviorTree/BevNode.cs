// Stand-in for the behaviour-tree library: the base node (children, Evaluate, Tick, Transition).
using System.Collections.Generic;

namespace BehaviorTree
{
	public class BevNode
	{
		public BevNode parent;
		public List<BevNode> children = new List<BevNode>();

		// The constructor only remembers the parent; the parent's AddChildNode links the child.
		public BevNode(BevNode parent)
		{
			this.parent = parent;
		}

		public virtual void AddChildNode(BevNode node)
		{
			children.Add(node);
			node.parent = this;
		}

		// True when this node wants to run this frame.
		public bool Evaluate(object input)
		{
			return _DoEvaluate(input);
		}

		// Leaves the running branch under this node (another branch takes over).
		public void Transition(object input)
		{
			_DoTransition(input);
		}

		public BevRunningStatus Tick(object input, object output)
		{
			return _DoTick(input, output);
		}

		protected virtual bool _DoEvaluate(object input)
		{
			return true;
		}

		protected virtual void _DoTransition(object input)
		{
		}

		protected virtual BevRunningStatus _DoTick(object input, object output)
		{
			return BevRunningStatus.k_BRS_Finish;
		}

		protected bool _CheckIndex(int index)
		{
			return index >= 0 && index < children.Count;
		}
	}
}
