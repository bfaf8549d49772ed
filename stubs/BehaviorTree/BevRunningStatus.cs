// Stand-in for the behaviour-tree library: the result of ticking a node.
namespace BehaviorTree
{
	public enum BevRunningStatus
	{
		// Passed to _DoExit when a running terminal is left because another branch took over.
		k_BRS_ERROR_Transition = -1,
		k_BRS_Executing = 0,
		k_BRS_Finish = 1
	}
}
