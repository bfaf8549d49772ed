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

	private int level;
	private int skillPoints;
	private int experience;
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

	public int MagicCost
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public int MagicLevel
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public float MagicCoolTime
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public float MagicDamage
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public float MagicSpeed
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public int GainCost
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public int GainLevel
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public float GainAddition
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public float GainCoolTime
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public float GainDuration
	{
		get
		{
			throw new System.NotImplementedException();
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

	public bool LevelUpSkill(SkillNode node)
	{
		throw new System.NotImplementedException();
	}

	public void ResetSkillTree()
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Experience needed for each level, 0..MAX_LEVEL (61 values).
	/// </summary>
	public void SetLevelUpExperience(int[] experience)
	{
		levelUpExperience = experience;
	}

	public bool UseMagic(int cost)
	{
		throw new System.NotImplementedException();
	}
}
