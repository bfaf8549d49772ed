using System.Collections.Generic;

/// <summary>
/// The player's skills: nine combat skills in three routes of three (only one route can be
/// followed once chosen) and six passive skills.
/// </summary>
public class SkillTree
{
	public const int ROUTE_COUNT = 3;
	public const int PASSIVE_COUNT = 6;

	/// <summary>
	/// The combat routes; selected is the chosen route, or -1 before any is chosen.
	/// </summary>
	public class CombatSkills
	{
		public List<NodeCombat>[] routes;
		public int selected;

		public CombatSkills()
		{
			routes = new List<NodeCombat>[ROUTE_COUNT];
			for (int i = 0; i < ROUTE_COUNT; i++)
			{
				// Each route holds an attack magic, a gain magic and a last combat node.
				routes[i] = new List<NodeCombat>();
				routes[i].Add(new MagicNode());
				routes[i].Add(new GainNode());
				routes[i].Add(new NodeCombat());
			}
			selected = -1;
		}
	}

	public CombatSkills combatSkills;
	public List<SkillNode> passiveSkills;

	public SkillTree()
	{
		combatSkills = new CombatSkills();
		passiveSkills = new List<SkillNode>();
		for (int i = 0; i < PASSIVE_COUNT; i++)
		{
			passiveSkills.Add(new SkillNode());
		}
	}

	/// <summary>
	/// Coins a reset of every learned skill costs.
	/// </summary>
	public int ResetMoney
	{
		get
		{
			int money = 0;
			foreach (List<NodeCombat> route in combatSkills.routes)
			{
				foreach (NodeCombat node in route)
				{
					money += node.GetResetMoney();
				}
			}
			foreach (SkillNode node in passiveSkills)
			{
				money += node.GetResetMoney();
			}
			return money;
		}
	}
}
