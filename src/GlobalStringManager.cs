using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, read from Global_String: columns key, text (the text is everything
/// after the first comma, so it may hold commas); row 0 is a header.
/// </summary>
public class GlobalStringManager
{
	private const string GLOBAL_STRING_FILE_NAME = "Global_String";

	public static Dictionary<string, string> dict = new Dictionary<string, string>();

	public static bool Initialize()
	{
		try
		{
			string[] rows = (Resources.Load(GLOBAL_STRING_FILE_NAME) as TextAsset).text.Trim().Split(new char[] { '\n' });
			Dictionary<string, string> tmpDict = new Dictionary<string, string>();
			for (int i = 1; i < rows.Length; i++)
			{
				string row = rows[i].Trim();
				if (row.Length == 0)
					continue;

				string[] col = row.Split(new char[] { ',' }, 2);
				tmpDict[col[0].Trim()] = col[1].Trim();
			}
			dict = tmpDict;
		}
		catch (System.Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
			return false;
		}

		return true;
	}
}
