using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The list of the player's worlds, kept in worlds.txt in the save folder: a first line
/// "next,&lt;id&gt;" with the id the next new world gets, then one line "&lt;id&gt;,&lt;name&gt;" a world.
/// Ids are never reused, so the per-world PlayerPrefs keys of a deleted world cannot leak into a
/// new one; they start at FIRST_WORLD_ID because GlobalData.worldID 0-5 are the tutorial worlds.
/// </summary>
public class WorldInfoManager
{
	public const int FIRST_WORLD_ID = 10;
	private const string WORLD_LIST_FILE_NAME = "worlds.txt";
	private const string DEFAULT_WORLD_NAME = "Your Village Name.";

	public static List<WorldInfo> worldInfoList = new List<WorldInfo>();

	private static int nextWorldID = FIRST_WORLD_ID;

	private static string GetListPath()
	{
		if (SaveHelper.savePath == null)
		{
			SaveHelper.Init();
		}
		return Path.Combine(SaveHelper.savePath, WORLD_LIST_FILE_NAME);
	}

	public static void Init()
	{
		worldInfoList = new List<WorldInfo>();
		nextWorldID = FIRST_WORLD_ID;

		string path = GetListPath();
		if (!File.Exists(path))
			return;

		try
		{
			string[] rows = File.ReadAllText(path).Trim().Split(new char[] { '\n' });
			for (int i = 0; i < rows.Length; i++)
			{
				string row = rows[i].Trim();
				if (row.Length == 0)
					continue;

				// The name is everything after the first comma, so it may hold commas itself.
				string[] col = row.Split(new char[] { ',' }, 2);
				if (col[0] == "next")
				{
					nextWorldID = Math.Max(nextWorldID, int.Parse(col[1]));
				}
				else
				{
					int id = int.Parse(col[0]);
					worldInfoList.Add(new WorldInfo(id, col.Length > 1 ? col[1] : DEFAULT_WORLD_NAME));
					nextWorldID = Math.Max(nextWorldID, id + 1);
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
		}
	}

	/// <summary>
	/// Adds a world to the list and saves the list; null when the list cannot be saved.
	/// </summary>
	public static WorldInfo CreateNewWorld()
	{
		WorldInfo info = new WorldInfo(nextWorldID, DEFAULT_WORLD_NAME);
		worldInfoList.Add(info);
		nextWorldID++;

		if (!TrySave())
		{
			worldInfoList.Remove(info);
			nextWorldID--;
			return null;
		}
		return info;
	}

	/// <summary>
	/// Removes the world at this position of the list, with its save folder.
	/// </summary>
	public static void DeleteWorld(int index)
	{
		if (index < 0 || index >= worldInfoList.Count)
			return;

		int id = worldInfoList[index].id;
		worldInfoList.RemoveAt(index);
		SaveWorldData();

		string worldPath = SaveHelper.GetWorldPath(id);
		try
		{
			if (Directory.Exists(worldPath))
			{
				Directory.Delete(worldPath, true);
			}
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
		}
	}

	public static WorldInfo GetCurWorldInfo(int worldId)
	{
		foreach (WorldInfo info in worldInfoList)
		{
			if (info.id == worldId)
				return info;
		}
		return null;
	}

	public static void SaveWorldData()
	{
		TrySave();
	}

	private static bool TrySave()
	{
		try
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("next,").Append(nextWorldID).Append('\n');
			foreach (WorldInfo info in worldInfoList)
			{
				// A name is one line of the file.
				string name = info.name.ToString().Replace('\r', ' ').Replace('\n', ' ');
				sb.Append(info.id).Append(',').Append(name).Append('\n');
			}
			File.WriteAllText(GetListPath(), sb.ToString());
			return true;
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
			return false;
		}
	}
}
