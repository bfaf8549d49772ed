using UnityEngine;

/// <summary>
/// Reads Achievement_Basic into GlobalData.achievementManager. Columns: id, type (0 kills,
/// 1 broken blocks), targetID (-1 any), goal of level 1, 2, 3, bonus type (0 coin, 1 gem), bonus
/// of level 1, 2, 3, name, description (with {0} for the goal; the last column, so it may hold
/// commas). Row 0 is a header.
/// </summary>
public class AchievementFileReader
{
	private const string ACHIEVEMENT_FILE_NAME = "Achievement_Basic";

	public static bool SetAchievementAttribute()
	{
		// Loads only once, so the progress in the existing manager is kept.
		if (GlobalData.achievementManager == null)
		{
			try
			{
				string[] rows = (Resources.Load(ACHIEVEMENT_FILE_NAME) as TextAsset).text.Trim().Split(new char[] { '\n' });
				Achievement[] tmpAchievementArray = new Achievement[rows.Length - 1];
				for (int i = 1; i < rows.Length; i++)
				{
					string[] col = rows[i].Trim().Split(new char[] { ',' }, 12);
					Achievement achievement = new Achievement();
					achievement.id = int.Parse(col[0]);
					achievement.type = (Achievement.AchievementType)int.Parse(col[1]);
					achievement.targetID = int.Parse(col[2]);
					achievement.goals = new int[] { int.Parse(col[3]), int.Parse(col[4]), int.Parse(col[5]) };
					achievement.bonusType = (Achievement.BonusType)int.Parse(col[6]);
					achievement.bonusAmounts = new int[] { int.Parse(col[7]), int.Parse(col[8]), int.Parse(col[9]) };
					achievement.name = col[10];
					achievement.description = col[11];
					tmpAchievementArray[i - 1] = achievement;
				}
				GlobalData.achievementManager = new AchievementManager(tmpAchievementArray);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.Message + "\n" + e.StackTrace);
				return false;
			}
		}

		return true;
	}
}
