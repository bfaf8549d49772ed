/// <summary>
/// The player's level, experience, skill points and what the learned skills give: the attack
/// magic, the gain magic, the sword enchantment and the passive speed-ups.
/// </summary>
public class SkillManager
{
	public const int MAX_LEVEL = 60;

	public SkillTree skillTree;
	public ProjectileType magicType;
	public GainType gainType;
	public EnchantType enchantType;

	// The state a save keeps, with each node's level, the chosen route and the three types above.
	public int level;
	public int skillPoints;
	public int experience;
	private int[] levelUpExperience;

	public SkillManager()
	{
		skillTree = new SkillTree();
		magicType = ProjectileType.Arrow;
		gainType = GainType.None;
		enchantType = EnchantType.None;
	}

	public int Level
	{
		get
		{
			return level;
		}
	}

	public int SkillPoints
	{
		get
		{
			return skillPoints;
		}
	}

	public float PickaxeSpeedUp
	{
		get
		{
			return PassiveAddition(PASSIVE_PICKAXE);
		}
	}

	public float SawSpeedUp
	{
		get
		{
			return PassiveAddition(PASSIVE_SAW);
		}
	}

	/// <summary>
	/// Experience past the next level's need raises the level and gives a skill point; the level
	/// table comes from Player_Experience (SetLevelUpExperience).
	/// </summary>
	public void AddExperience(int amount)
	{
		experience += amount;
		while (levelUpExperience != null && level < MAX_LEVEL && level + 1 < levelUpExperience.Length
			&& experience >= levelUpExperience[level + 1])
		{
			level++;
			skillPoints++;
		}
	}

	// The passive skills that speed up digging with a saw (axe) and with a pickaxe, by their index
	// in skillTree.passiveSkills.
	private const int PASSIVE_SAW = 2;
	private const int PASSIVE_PICKAXE = 4;

	/// <summary>
	/// The multiplier of a passive skill at its level: 1 at level 0 or before the table is loaded.
	/// </summary>
	private float PassiveAddition(int index)
	{
		SkillNode node = skillTree.passiveSkills[index];
		if (node.addition == null || node.level <= 0 || node.level >= node.addition.Length)
		{
			return 1f;
		}
		return node.addition[node.level];
	}

	/// <summary>
	/// The level from which mounts can be tamed and the mount tab opens (its error message names
	/// level 0).
	/// </summary>
	public const int MOUNT_LEVEL_LIMIT = 0;
	/// <summary>
	/// The skill tab opens with the first level, which gives the first skill point.
	/// </summary>
	public const int SKILL_LEVEL_LIMIT = 1;

	public bool CanUseMount()
	{
		return level >= MOUNT_LEVEL_LIMIT;
	}

	public bool CanUseSkill()
	{
		return level >= SKILL_LEVEL_LIMIT;
	}

	/// <summary>
	/// Spends a skill point on the next level of the node. A combat node must be in the chosen
	/// route (its first node chooses one) and follow a learned node.
	/// </summary>
	public bool LevelUpSkill(SkillNode node)
	{
		if (skillPoints <= 0)
		{
			return false;
		}
		SkillTree.CombatSkills combat = skillTree.combatSkills;
		for (int route = 0; route < combat.routes.Length; route++)
		{
			int index = combat.routes[route].IndexOf(node as NodeCombat);
			if (index < 0)
			{
				continue;
			}
			if ((combat.selected >= 0 && combat.selected != route) || (index > 0 && combat.routes[route][index - 1].level <= 0)
				|| !node.LevelUp())
			{
				return false;
			}
			skillPoints--;
			combat.selected = route;
			SetCombatTypes();
			return true;
		}
		if (!node.LevelUp())
		{
			return false;
		}
		skillPoints--;
		return true;
	}

	/// <summary>
	/// Unlearns every skill and gives its points back; the route can be chosen again.
	/// </summary>
	public void ResetSkillTree()
	{
		foreach (System.Collections.Generic.List<NodeCombat> route in skillTree.combatSkills.routes)
		{
			foreach (NodeCombat node in route)
			{
				if (node.level > 0)
				{
					skillPoints += node.level;
					node.level = 0;
					node.ChangeExtraDescription();
				}
			}
		}
		foreach (SkillNode node in skillTree.passiveSkills)
		{
			skillPoints += node.level;
			node.level = 0;
		}
		skillTree.combatSkills.selected = -1;
		SetCombatTypes();
	}

	/// <summary>
	/// The learned nodes of route r give value r + 1 of each type: its attack magic (Fireball, Ice
	/// lance, Arcana), its gain magic and its sword enchantment; nothing learned gives the first.
	/// </summary>
	private void SetCombatTypes()
	{
		int route = skillTree.combatSkills.selected;
		System.Collections.Generic.List<NodeCombat> nodes = route >= 0 ? skillTree.combatSkills.routes[route] : null;
		magicType = nodes != null && nodes[0].level > 0 ? (ProjectileType)(route + 1) : ProjectileType.Arrow;
		gainType = nodes != null && nodes[1].level > 0 ? (GainType)(route + 1) : GainType.None;
		enchantType = nodes != null && nodes[2].level > 0 ? (EnchantType)(route + 1) : EnchantType.None;
	}

	/// <summary>
	/// Experience needed for each level, 0..MAX_LEVEL (61 values).
	/// </summary>
	public void SetLevelUpExperience(int[] experience)
	{
		levelUpExperience = experience;
	}
	// The attack magic and the gain magic: the first two nodes of the chosen combat route, and the
	// mana pool they spend.

	public const float MAX_MANA = 100f;
	/// <summary>
	/// Mana refills by this much a second.
	/// </summary>
	public const float MANA_RECOVERY = 2f;

	private float mana = MAX_MANA;
	private float manaTime;

	/// <summary>
	/// The mana now, refilled for the time since it was last read.
	/// </summary>
	public float Mana
	{
		get
		{
			float now = MonoInstance<TimeManager>.instance.time;
			mana = UnityEngine.Mathf.Min(MAX_MANA, mana + (now - manaTime) * MANA_RECOVERY);
			manaTime = now;
			return mana;
		}
	}

	/// <summary>
	/// Spends cost mana, or refuses when there is not that much.
	/// </summary>
	public bool UseMagic(int cost)
	{
		if (Mana < cost)
		{
			return false;
		}
		mana -= cost;
		return true;
	}

	/// <summary>
	/// Node index of the chosen route: the attack magic, or the gain magic; null before a route is
	/// chosen or the table is loaded.
	/// </summary>
	private NodeCombat RouteNode(int index)
	{
		int route = skillTree.combatSkills.selected;
		if (route < 0 || route >= skillTree.combatSkills.routes.Length)
		{
			return null;
		}
		NodeCombat node = skillTree.combatSkills.routes[route][index];
		return node.addition != null ? node : null;
	}

	private NodeCombat MagicSkill
	{
		get
		{
			return RouteNode(0);
		}
	}

	private NodeCombat GainSkill
	{
		get
		{
			return RouteNode(1);
		}
	}

	public int MagicCost
	{
		get
		{
			return MagicSkill != null ? MagicSkill.GetMagicCost() : 0;
		}
	}

	public int MagicLevel
	{
		get
		{
			return MagicSkill != null ? MagicSkill.level : 0;
		}
	}

	public float MagicCoolTime
	{
		get
		{
			return MagicSkill != null ? MagicSkill.GetCoolTime() : 0f;
		}
	}

	public float MagicDamage
	{
		get
		{
			return MagicSkill != null ? MagicSkill.GetDamage() : 0f;
		}
	}

	public float MagicSpeed
	{
		get
		{
			return MagicSkill != null ? MagicSkill.GetSpeed() : 0f;
		}
	}

	public int GainCost
	{
		get
		{
			return GainSkill != null ? GainSkill.GetMagicCost() : 0;
		}
	}

	public int GainLevel
	{
		get
		{
			return GainSkill != null ? GainSkill.level : 0;
		}
	}

	public float GainAddition
	{
		get
		{
			return GainSkill != null ? GainSkill.GetGainAddition() : 0f;
		}
	}

	public float GainCoolTime
	{
		get
		{
			return GainSkill != null ? GainSkill.GetCoolTime() : 0f;
		}
	}

	public float GainDuration
	{
		get
		{
			return GainSkill != null ? GainSkill.GetDuration() : 0f;
		}
	}
}
