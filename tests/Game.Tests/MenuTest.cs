using System;
using System.IO;
using UnityEngine;

// Base of the menu tests: starts the "main" scene as a new run of the game would and reads the
// screen back.
public abstract class MenuTest : GameTest
{
	protected MenuTest()
	{
		// A new run: the loading overlay is up again and saves go to this test's folder.
		Platform.isFakeLoadingHidden = false;
		SaveHelper.Init();
	}

	// A player who has played before: no intro, no rate prompt and, unless asked, today's daily
	// bonus already claimed.
	protected void Returning(bool bonusClaimed = true)
	{
		PlayerPrefs.SetInt("FIRSTGAME", 0);
		PlayerPrefs.SetInt("Rate", 1);
		if (bonusClaimed)
		{
			WriteSave(1, DateTime.Now);
		}
	}

	protected void WriteSave(int bonusDays, DateTime lastClaim)
	{
		File.WriteAllText(SavePath("globaldata.txt"), "bonusDays=" + bonusDays + "\nbonusLastClaim=" + lastClaim.ToString("yyyy-MM-dd") + "\n");
	}

	// Loads the menu and waits until the loading overlay is gone.
	protected void Start()
	{
		EngineHost.LoadScene(Scenes.Main);
		Run("frames 90");
	}

	// Quits and starts the game again on the same save folder.
	protected void Restart()
	{
		EngineHost.Reset();
		Scenes.Register();
		Platform.isFakeLoadingHidden = false;
		Start();
	}

	protected static string SavePath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name);
	}

	protected static GameObject Find(string path)
	{
		return EngineHost.Find(path);
	}

	protected static bool Active(string path)
	{
		return Find(path).activeInHierarchy;
	}

	protected static string Label(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	protected static string SpriteName(string path)
	{
		return Find(path).GetComponent<UISprite>().spriteName;
	}

	protected static bool Enabled(string path)
	{
		return Find(path).GetComponent<UIButton>().isEnabled;
	}

	// The menu asked for the scene (it loaded, or it is not registered yet).
	protected bool AskedFor(string scene)
	{
		return EngineHost.currentScene == scene || log.Exists(line => line.Contains("Level '" + scene + "'"));
	}
}
