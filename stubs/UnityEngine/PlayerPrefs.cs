// Stand-in for UnityEngine.PlayerPrefs: int/float/string values kept in
// <persistentDataPath>/PlayerPrefs.txt, written through on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, object> values;
		static string file;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					Reload();
				}
				return values;
			}
		}

		// Reads the store of the current persistentDataPath (EngineHost.Reset calls this).
		internal static void Reload()
		{
			lock (gate)
			{
				values = new Dictionary<string, object>();
				file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (!File.Exists(file))
				{
					return;
				}
				foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3)
					{
						continue;
					}
					string key = Unescape(parts[1]);
					string text = Unescape(parts[2]);
					switch (parts[0])
					{
						case "i":
							values[key] = int.Parse(text, CultureInfo.InvariantCulture);
							break;
						case "f":
							values[key] = float.Parse(text, CultureInfo.InvariantCulture);
							break;
						default:
							values[key] = text;
							break;
					}
				}
			}
		}

		public static void Save()
		{
			lock (gate)
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, object> pair in Values)
				{
					string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
					string text = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture)
						: Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
					sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
				}
				File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		static void Set(string key, object value)
		{
			lock (gate)
			{
				Values[key] = value;
				// Unity keeps changes in memory and writes them to disk only on Save or on a clean
				// quit; this stub rewrites the whole file on every Set, so each change survives
				// even an abrupt stop.
				Save();
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			lock (gate)
			{
				object value;
				return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
			}
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? "");
		}

		public static string GetString(string key)
		{
			return Get(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static bool HasKey(string key)
		{
			lock (gate)
			{
				return Values.ContainsKey(key);
			}
		}

		public static void DeleteKey(string key)
		{
			lock (gate)
			{
				if (Values.Remove(key))
				{
					Save();
				}
			}
		}
	}
}
