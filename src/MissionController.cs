using System.Collections.Generic;

/// <summary>
/// The missions of the world as a dependency graph, the ones active now, and the kill counts
/// that kill missions read.
/// </summary>
public class MissionController : MonoInstance<MissionController>
{
	public KillCounter killCounter = new KillCounter();

	private List<TopologyNode> activedMission = new List<TopologyNode>();

	public List<TopologyNode> ActivedMission
	{
		get
		{
			return activedMission;
		}
	}
}
