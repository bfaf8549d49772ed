using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Where saves live: everything is under Application.persistentDataPath, and world N is saved by
/// the game scene in the folder world&lt;N&gt; there. The world list reads a world's date and size
/// from that folder.
/// </summary>
public class SaveHelper
{
	public static string savePath;

	public static void Init()
	{
		savePath = Application.persistentDataPath;
		if (!Directory.Exists(savePath))
		{
			Directory.CreateDirectory(savePath);
		}
	}

	public static string GetWorldPath(int worldId)
	{
		if (savePath == null)
		{
			Init();
		}
		return Path.Combine(savePath, "world" + worldId);
	}

	/// <summary>
	/// Time of the newest file in the world's folder, or null when the world was never saved.
	/// </summary>
	public static string GetWorldDate(int worldId)
	{
		string path = GetWorldPath(worldId);
		if (!Directory.Exists(path))
			return null;

		string[] files = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
		if (files.Length == 0)
			return null;

		DateTime newest = DateTime.MinValue;
		foreach (string file in files)
		{
			DateTime time = File.GetLastWriteTime(file);
			if (time > newest)
				newest = time;
		}
		return newest.ToString("yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Total size of the world's files, e.g. "512 KB" or "1.5 MB".
	/// </summary>
	public static string GetWorldSize(int worldId)
	{
		string path = GetWorldPath(worldId);
		long size = 0;
		if (Directory.Exists(path))
		{
			foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
			{
				size += new FileInfo(file).Length;
			}
		}

		if (size < 1024 * 1024)
		{
			return ((size + 1023) / 1024).ToString() + " KB";
		}
		return (size / (1024f * 1024f)).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " MB";
	}
}
