/*
 * Init builds the file path from SaveHelper. Only when the path is new does it reset every global
 * value to its default and then overlay what the file holds; a missing file leaves the defaults in
 * place. A bad line ends the parse, but values read before it stay, and the daily bonus then keeps
 * its defaults. SaveData writes every value back in the same keys and formats, so Init can read
 * its output back to the same state.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Saves what belongs to the player rather than to one world in globaldata.txt in the save folder,
/// one "key=value" a line:
///   coins=N, gems=N, adFree=0|1,
///   mounts=0|1,... (GlobalData.mountUnlockArray), drawings=0|1,... (GlobalData.drawingArray),
///   bonusDays=N, bonusLastClaim=yyyy-MM-dd or empty (the daily bonus run),
///   achievement&lt;id&gt;=level,count (one line an achievement).
/// The file is read once per save folder; after that the values in memory are the current ones
/// and SaveData writes them back.
/// </summary>
public class GlobalDataFile
{
	private const string GLOBAL_DATA_FILE_NAME = "globaldata.txt";
	private const string DATE_FORMAT = "yyyy-MM-dd";

	/// <summary>
	/// The path the in-memory values were last loaded from; a repeat Init for the same folder is
	/// skipped, so it does not overwrite values changed since.
	/// </summary>
	private static string loadedPath;

	private static string GetPath()
	{
		// The save path is set up lazily, the first time either Init or SaveData needs it.
		if (SaveHelper.savePath == null)
		{
			SaveHelper.Init();
		}
		return Path.Combine(SaveHelper.savePath, GLOBAL_DATA_FILE_NAME);
	}

	public static void Init()
	{
		string path = GetPath();
		if (path == loadedPath)
			return;
		// The path is marked as loaded before reading, so a file that fails to parse is not
		// retried on the next Init for the same folder.
		loadedPath = path;

		SetDefaults();
		if (!File.Exists(path))
			return;

		try
		{
			// Splitting on '\n' and trimming each row also copes with "\r\n" line endings.
			string[] rows = File.ReadAllText(path).Trim().Split(new char[] { '\n' });
			// The two bonus values are collected during the loop and applied together afterwards,
			// since their rows may come in either order.
			int bonusDays = 0;
			DateTime bonusLastClaim = DateTime.MinValue;
			foreach (string line in rows)
			{
				string row = line.Trim();
				int split = row.IndexOf('=');
				// Rows with no '=' or with '=' as the first character are skipped; a row with an
				// empty value is still handled.
				if (split <= 0)
					continue;

				string key = row.Substring(0, split);
				string value = row.Substring(split + 1);
				switch (key)
				{
				case "coins":
					GlobalData.coins = int.Parse(value);
					break;
				case "gems":
					GlobalData.gems = int.Parse(value);
					break;
				case "adFree":
					// Any value other than exactly "1" reads as false.
					GlobalData.isAdFree = value == "1";
					break;
				case "mounts":
					ReadFlags(value, GlobalData.mountUnlockArray);
					break;
				case "drawings":
					if (GlobalData.drawingArray != null)
					{
						// Flags go into a scratch array first, because drawings take their state
						// through SetUnlockState; entries missing from the row stay false.
						bool[] unlocked = new bool[GlobalData.drawingArray.Length];
						ReadFlags(value, unlocked);
						for (int i = 0; i < unlocked.Length; i++)
						{
							GlobalData.drawingArray[i].SetUnlockState(unlocked[i]);
						}
					}
					break;
				case "bonusDays":
					bonusDays = int.Parse(value);
					break;
				case "bonusLastClaim":
					if (value.Length > 0)
						bonusLastClaim = DateTime.ParseExact(value, DATE_FORMAT, CultureInfo.InvariantCulture);
					break;
				default:
					if (key.StartsWith("achievement"))
					{
						// A key of achievement7 gives id 7; a key whose suffix is not a number
						// throws, which ends the parse.
						ReadAchievement(int.Parse(key.Substring("achievement".Length)), value);
					}
					break;
				}
			}
			GlobalData.dailyBonusController.SetSavedState(bonusDays, bonusLastClaim);
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
		}
	}

	private static void SetDefaults()
	{
		GlobalData.coins = 0;
		GlobalData.gems = 0;
		GlobalData.isAdFree = false;
		for (int i = 0; i < GlobalData.mountUnlockArray.Length; i++)
		{
			GlobalData.mountUnlockArray[i] = false;
		}
		if (GlobalData.drawingArray != null)
		{
			foreach (CompoundDrawing drawing in GlobalData.drawingArray)
			{
				drawing.SetUnlockState(false);
			}
		}
		if (GlobalData.achievementManager != null)
		{
			foreach (Achievement achievement in GlobalData.achievementManager.achievementArray)
			{
				achievement.Level = 0;
				achievement.count = 0;
			}
		}
		// This resets the daily bonus to no days and no claim, which stays in force whenever the
		// file lacks the bonus rows or fails to parse.
		GlobalData.dailyBonusController.SetSavedState(0, DateTime.MinValue);
	}

	private static void ReadFlags(string value, bool[] flags)
	{
		string[] col = value.Split(new char[] { ',' });
		// Extra columns and extra flags are both ignored: "1,0" read into three flags sets the
		// first two and leaves the third unchanged.
		for (int i = 0; i < col.Length && i < flags.Length; i++)
		{
			flags[i] = col[i].Trim() == "1";
		}
	}

	private static void ReadAchievement(int id, string value)
	{
		if (GlobalData.achievementManager == null)
			return;

		string[] col = value.Split(new char[] { ',' });
		foreach (Achievement achievement in GlobalData.achievementManager.achievementArray)
		{
			// Every achievement with a matching id is updated, and an unknown id changes nothing.
			if (achievement.id == id)
			{
				// Level is clamped to the range 0 to MAX_LEVEL, while count is taken as it is; a
				// value with no comma throws at col[1].
				achievement.Level = Mathf.Clamp(int.Parse(col[0]), 0, Achievement.MAX_LEVEL);
				achievement.count = int.Parse(col[1]);
			}
		}
	}

	public static void SaveData()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("coins=").Append(GlobalData.coins).Append('\n');
		sb.Append("gems=").Append(GlobalData.gems).Append('\n');
		sb.Append("adFree=").Append(GlobalData.isAdFree ? 1 : 0).Append('\n');

		sb.Append("mounts=");
		for (int i = 0; i < GlobalData.mountUnlockArray.Length; i++)
		{
			// A comma goes only between entries, so three mounts write as "1,0,1".
			sb.Append(i > 0 ? "," : "").Append(GlobalData.mountUnlockArray[i] ? 1 : 0);
		}
		sb.Append('\n');

		// With no drawings loaded the line is left out, and Init then keeps the drawings at their
		// defaults.
		if (GlobalData.drawingArray != null)
		{
			sb.Append("drawings=");
			for (int i = 0; i < GlobalData.drawingArray.Length; i++)
			{
				sb.Append(i > 0 ? "," : "").Append(GlobalData.drawingArray[i].isUnlocked ? 1 : 0);
			}
			sb.Append('\n');
		}

		DailyBonusController bonus = GlobalData.dailyBonusController;
		sb.Append("bonusDays=").Append(bonus.continousLoginDays).Append('\n');
		sb.Append("bonusLastClaim=");
		// DateTime.MinValue means no claim yet and is written as an empty value.
		if (bonus.lastClaimDate != DateTime.MinValue)
		{
			sb.Append(bonus.lastClaimDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
		}
		sb.Append('\n');

		if (GlobalData.achievementManager != null)
		{
			foreach (Achievement achievement in GlobalData.achievementManager.achievementArray)
			{
				sb.Append("achievement").Append(achievement.id).Append('=').Append(achievement.Level).Append(',').Append(achievement.count).Append('\n');
			}
		}

		try
		{
			// The whole file is rewritten in one call; on failure the error is logged and the
			// in-memory values stay as they are.
			File.WriteAllText(GetPath(), sb.ToString());
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
		}
	}
}
