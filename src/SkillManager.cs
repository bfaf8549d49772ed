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
			throw new System.NotImplementedException();
		}
	}

	public float SawSpeedUp
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public void AddExperience(int amount)
	{
		throw new System.NotImplementedException();
	}

	public bool CanUseMount()
	{
		throw new System.NotImplementedException();
	}

	public bool CanUseSkill()
	{
		throw new System.NotImplementedException();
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
