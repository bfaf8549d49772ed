// Stand-in for the behaviour-tree library: a leaf action with enter, execute and exit steps.
namespace BehaviorTree
{
	public class BevNodeTerminal : BevNode
	{
		private enum TerminalState
		{
			Ready,
			Running,
			Finish
		}

		private TerminalState state = TerminalState.Ready;
		private bool needExit;

		public BevNodeTerminal(BevNode parent) : base(parent)
		{
		}

		// _DoEnter runs on the first tick, _DoExecute every tick, _DoExit when _DoExecute
		// finishes (with its status) or when the node is left by a transition.
		protected override BevRunningStatus _DoTick(object input, object output)
		{
			BevRunningStatus status = BevRunningStatus.k_BRS_Finish;
			if(state == TerminalState.Ready)
			{
				_DoEnter(input);
				needExit = true;
				state = TerminalState.Running;
			}
			if(state == TerminalState.Running)
			{
				status = _DoExecute(input, output);
				if(status != BevRunningStatus.k_BRS_Executing)
				{
					state = TerminalState.Finish;
				}
			}
			if(state == TerminalState.Finish)
			{
				if(needExit)
				{
					_DoExit(input, status);
				}
				state = TerminalState.Ready;
				needExit = false;
			}
			return status;
		}

		protected override void _DoTransition(object input)
		{
			if(needExit)
			{
				_DoExit(input, BevRunningStatus.k_BRS_ERROR_Transition);
			}
			state = TerminalState.Ready;
			needExit = false;
		}

		protected virtual void _DoEnter(object input)
		{
		}

		protected virtual BevRunningStatus _DoExecute(object input, object output)
		{
			return BevRunningStatus.k_BRS_Finish;
		}

		protected virtual void _DoExit(object input, BevRunningStatus exitID)
		{
		}
	}
}
