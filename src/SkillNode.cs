/// <summary>
/// One skill with five levels. Arrays are indexed by level (0..maxLevel); levelLimited holds the
/// player level needed to reach each level, resetMoney the coins a reset of the skill at each level
/// costs.
/// </summary>
public class SkillNode
{
	public string name;
	public int level;
	public int maxLevel;
	public float[] addition;

	protected string description;
	protected int[] resetMoney;
	protected int[] levelLimited;

	public SkillNode()
	{
		level = 0;
	}

	public void SetNode(string name, string description, float[] addition, int[] resetMoney, int[] levelLimited)
	{
		this.name = name;
		this.description = description;
		this.addition = addition;
		this.resetMoney = resetMoney;
		this.levelLimited = levelLimited;
		maxLevel = addition.Length - 1;
	}

	public string GetDescription()
	{
		return description;
	}

	/// <summary>
	/// The player level that the next level of the skill needs.
	/// </summary>
	public int GetLimitedLevel()
	{
		return levelLimited[UnityEngine.Mathf.Min(level + 1, maxLevel)];
	}

	/// <summary>
	/// Whether the player's level is still below the next level's need.
	/// </summary>
	public bool IsLevelLimited()
	{
		return level < maxLevel && MonoInstance<World>.instance.player.skillManager.Level < GetLimitedLevel();
	}

	/// <summary>
	/// Coins a reset of this skill costs at its level.
	/// </summary>
	public int GetResetMoney()
	{
		return resetMoney != null ? resetMoney[level] : 0;
	}

	/// <summary>
	/// Raises the level by one, unless it is the last level or the player's level is too low.
	/// </summary>
	public virtual bool LevelUp()
	{
		if (level >= maxLevel || IsLevelLimited())
		{
			return false;
		}
		level++;
		FlurryRecord();
		return true;
	}

	protected virtual void FlurryRecord()
	{
	}
}
