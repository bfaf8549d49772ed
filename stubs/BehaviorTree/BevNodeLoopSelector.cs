// Stand-in for the behaviour-tree library: repeats a child for a number of rounds.
namespace BehaviorTree
{
	public class BevNodeLoopSelector : BevNode
	{
		// loopCount <= 0 loops until another branch takes over.
		public int loopCount;
		// true: only the first round needs a child's Evaluate; the remaining rounds run without
		// asking again. false: a child's Evaluate must hold every frame, or the loop stops.
		public bool keepLooping;

		private int currentCount;
		private int currentSelectedIndex = -1;
		private int lastSelectedIndex = -1;
		// The child that ran the last finished round.
		private int lastRoundIndex = -1;

		public BevNodeLoopSelector(BevNode parent, int loopCount, bool keepLooping) : base(parent)
		{
			this.loopCount = loopCount;
			this.keepLooping = keepLooping;
		}

		private bool IsLooping
		{
			get { return currentCount > 0 || _CheckIndex(lastSelectedIndex); }
		}

		// Each round runs the first child whose Evaluate is true, like a priority selector.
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
			if(keepLooping && IsLooping)
			{
				// Keep the running child, or start the next round with the child of the last one.
				currentSelectedIndex = _CheckIndex(lastSelectedIndex) ? lastSelectedIndex : lastRoundIndex;
				return _CheckIndex(currentSelectedIndex);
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
			lastRoundIndex = -1;
			currentCount = 0;
		}

		// Returns Executing until loopCount rounds have finished, then Finish.
		protected override BevRunningStatus _DoTick(object input, object output)
		{
			if(_CheckIndex(currentSelectedIndex) && currentSelectedIndex != lastSelectedIndex)
			{
				if(_CheckIndex(lastSelectedIndex))
				{
					children[lastSelectedIndex].Transition(input);
				}
				lastSelectedIndex = currentSelectedIndex;
			}
			if(!_CheckIndex(lastSelectedIndex))
			{
				return BevRunningStatus.k_BRS_Finish;
			}
			BevRunningStatus status = children[lastSelectedIndex].Tick(input, output);
			if(status == BevRunningStatus.k_BRS_Executing)
			{
				return status;
			}
			lastRoundIndex = lastSelectedIndex;
			lastSelectedIndex = -1;
			currentCount++;
			if(loopCount > 0 && currentCount >= loopCount)
			{
				currentCount = 0;
				lastRoundIndex = -1;
				return BevRunningStatus.k_BRS_Finish;
			}
			return BevRunningStatus.k_BRS_Executing;
		}
	}
}
