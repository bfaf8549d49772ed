// Stand-in for UnityEngine.Application: an Android player; saves go to $GAME_DATA (else ./userdata).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string dataFolder;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		// The folder named by GAME_DATA, else ./userdata; created when absent.
		public static string persistentDataPath
		{
			get
			{
				if (dataFolder == null)
				{
					string folder = Environment.GetEnvironmentVariable("GAME_DATA");
					if (string.IsNullOrEmpty(folder))
					{
						folder = "userdata";
					}
					dataFolder = Path.GetFullPath(folder);
					Directory.CreateDirectory(dataFolder);
				}
				return dataFolder;
			}
		}

		// The folder of the binaries.
		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(dataPath, "StreamingAssets"); }
		}

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			EngineHost.pendingLevel = name;
		}

		public static void Quit()
		{
			EngineHost.quitRequested = true;
		}

		internal static void Reset()
		{
			dataFolder = null;
		}
	}
}
