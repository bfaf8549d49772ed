using UnityEngine;

/// <summary>
/// One achievement with three levels. The count grows in play (kills or broken blocks); when it
/// reaches the goal of the current level the reward can be claimed once, which moves it to the
/// next level. Level 3 means all three are done.
/// </summary>
public class Achievement
{
	public enum BonusType
	{
		Coin = 0,
		Gem = 1,
	}

	public enum AchievementType
	{
		KillCount = 0,
		BreakBlockCount = 1,
	}

	public const int MAX_LEVEL = 3;

	public int id;
	public AchievementType type;
	// Creature livingID or block id that counts; -1 counts every one.
	public int targetID;
	public string name;
	// Text with {0} for the goal of the current level.
	public string description;
	public int[] goals;
	public BonusType bonusType;
	public int[] bonusAmounts;

	public int Level;
	public int count;

	public string GetDescription()
	{
		return string.Format(description, GetGoal());
	}

	private int GetGoal()
	{
		return goals[Mathf.Min(Level, MAX_LEVEL - 1)];
	}

	public bool CheckComplete()
	{
		return Level < MAX_LEVEL && count >= goals[Level];
	}

	/// <summary>
	/// Claims the reward of the current level and moves on to the next one.
	/// </summary>
	public void OnComplete()
	{
		if (!CheckComplete())
			return;

		if (bonusType == BonusType.Coin)
		{
			GlobalData.coins += bonusAmounts[Level];
		}
		else
		{
			GlobalData.gems += bonusAmounts[Level];
		}
		Level++;

		GlobalDataFile.SaveData();
	}

	public float GetProgress()
	{
		return Mathf.Clamp01((float)count / GetGoal());
	}

	public string GetProgressStr()
	{
		return Mathf.Min(count, GetGoal()) + "/" + GetGoal();
	}

	public BonusType GetBonusType()
	{
		return bonusType;
	}

	public int GetBonusAmount()
	{
		return bonusAmounts[Mathf.Min(Level, MAX_LEVEL - 1)];
	}

	public void AddCount(int n)
	{
		count += n;
	}
}
