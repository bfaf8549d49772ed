/// <summary>
/// Holds the achievements read from Achievement_Basic and counts kills and broken blocks for them.
/// </summary>
public class AchievementManager
{
	public Achievement[] achievementArray;

	public AchievementManager(Achievement[] achievementArray)
	{
		this.achievementArray = achievementArray;
	}

	/// <summary>
	/// True when some achievement has a reward waiting to be claimed.
	/// </summary>
	public bool HasUnchecked()
	{
		foreach (Achievement achievement in achievementArray)
		{
			if (achievement.CheckComplete())
				return true;
		}
		return false;
	}

	public void AddKillCount(int livingID, int n)
	{
		AddCount(Achievement.AchievementType.KillCount, livingID, n);
	}

	public void AddBreakedBlockCount(int blockID)
	{
		AddCount(Achievement.AchievementType.BreakBlockCount, blockID, 1);
	}

	private void AddCount(Achievement.AchievementType type, int id, int n)
	{
		foreach (Achievement achievement in achievementArray)
		{
			if (achievement.type == type && (achievement.targetID < 0 || achievement.targetID == id))
			{
				achievement.AddCount(n);
			}
		}
	}
}
