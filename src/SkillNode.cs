/// <summary>
/// One skill with five levels. Arrays are indexed by level (0..maxLevel); levelLimited holds the
/// player level needed to reach each level, resetMoney the coins each level adds to a reset.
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

	public int GetLimitedLevel()
	{
		throw new System.NotImplementedException();
	}

	public bool IsLevelLimited()
	{
		throw new System.NotImplementedException();
	}

	public virtual bool LevelUp()
	{
		throw new System.NotImplementedException();
	}

	protected virtual void FlurryRecord()
	{
	}
}
