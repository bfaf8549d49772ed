using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The missions of the world as a dependency graph, the ones active now, and the kill counts
/// that kill missions read. Mission_Basic has the columns id, parents (ids split by ';', empty
/// for none), targetID (the livingID to kill), goal, level (the player level needed, 0 for none),
/// bonus experience, bonus type (0 coin, 1 gem, else an item id), bonus amount; row 0 is a
/// header. A mission becomes active once its parents are claimed and its precondition holds.
/// </summary>
public class MissionController : MonoInstance<MissionController>
{
	private const string MISSION_FILE_NAME = "Mission_Basic";

	public KillCounter killCounter = new KillCounter();

	private List<TopologyNode> missionNodes = new List<TopologyNode>();
	private List<TopologyNode> activedMission = new List<TopologyNode>();

	public List<TopologyNode> ActivedMission
	{
		get
		{
			return activedMission;
		}
	}

	/// <summary>
	/// Every mission of the graph, for the world's save.
	/// </summary>
	public List<TopologyNode> MissionNodes
	{
		get
		{
			return missionNodes;
		}
	}

	void Start()
	{
		try
		{
			string[] rows = (Resources.Load(MISSION_FILE_NAME) as TextAsset).text.Trim().Split(new char[] { '\n' });
			Dictionary<int, TopologyNode> nodes = new Dictionary<int, TopologyNode>();
			for (int i = 1; i < rows.Length; i++)
			{
				string[] col = rows[i].Trim().Split(new char[] { ',' });
				Mission mission = new Mission(int.Parse(col[0]), int.Parse(col[2]), int.Parse(col[3]),
					int.Parse(col[5]), int.Parse(col[6]), int.Parse(col[7]));
				int level = int.Parse(col[4]);
				if (level > 0)
				{
					mission.precondition = new Mission.Precondition(level);
				}
				TopologyNode node = new TopologyNode(mission);
				nodes[mission.id] = node;
				missionNodes.Add(node);
				if (col[1].Length > 0)
				{
					foreach (string parent in col[1].Split(new char[] { ';' }))
					{
						nodes[int.Parse(parent)].AddChild(node);
					}
				}
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
		}
		ActivateMissions();
	}

	void Update()
	{
		// A precondition may come to hold later (the player levels up).
		if (ActivateMissions())
		{
			MonoInstance<GameSceneController>.instance.uiPause.RefreshQuests();
		}
		// A mission that has just been completed is told once, with a hint dot flying to the
		// pause button.
		for (int i = 0; i < activedMission.Count; i++)
		{
			Mission mission = activedMission[i].mission;
			if (!mission.isNotified && mission.IsCompleted)
			{
				mission.isNotified = true;
				MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(GlobalStringManager.dict["mission_completed"], true);
			}
		}
	}

	/// <summary>
	/// Activates every mission not yet active whose parents are all claimed and whose
	/// precondition holds; true when one was activated.
	/// </summary>
	private bool ActivateMissions()
	{
		bool activated = false;
		for (int i = 0; i < missionNodes.Count; i++)
		{
			TopologyNode node = missionNodes[i];
			if (!node.hasVisited && node.IsValidToActive())
			{
				node.hasVisited = true;
				node.mission.startCount = killCounter.GetKillCount(node.mission.targetID);
				activedMission.Add(node);
				activated = true;
			}
		}
		return activated;
	}

	/// <summary>
	/// A claimed mission leaves the active ones and its children may become active.
	/// </summary>
	public void FinishMission(Mission mission)
	{
		TopologyNode node = activedMission.Find(n => n.mission == mission);
		if (node == null)
		{
			return;
		}
		activedMission.Remove(node);
		node.ReduceChildIndegree();
		ActivateMissions();
		MonoInstance<GameSceneController>.instance.uiPause.RefreshQuests();
	}
}
