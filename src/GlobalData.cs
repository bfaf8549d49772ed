using UnityEngine;

/// <summary>
/// Game-wide state shared by the scenes: settings, money, the world to load and the managers of
/// achievements, the daily bonus and the limited sale. Money, mounts, drawings and progress are
/// saved by GlobalDataFile; the settings live in PlayerPrefs under the keys UISettings writes.
/// </summary>
public class GlobalData
{
	public enum SensitivityLevel
	{
		Low = 0,
		Medium = 1,
		High = 2,
	}

	public enum InterludeType
	{
		ToGame,
		ToMain,
	}

	// Mounts the daily bonus can unlock, by mount index.
	public const int MOUNT_COUNT = 8;

	// Settings.
	public static bool musicSwitch = true;
	public static bool soundSwitch = true;
	public static bool autoJump = true;
	public static bool reverseYAxis;
	public static bool showIndicator = true;
	public static bool showNotification = true;
	public static SensitivityLevel sensitivityLevel = SensitivityLevel.Medium;
	public static int mapSizeLevel = 1;

	// Session state.
	public static bool firstOpenGame;
	public static bool firstTutorial;
	public static bool isTutorial;
	public static bool isRateShown;
	public static bool isOpenedMoreGames;
	public static bool isOnline;
	public static bool isAdFree;
	public static int worldID;
	public static InterludeType interludeType = InterludeType.ToGame;

	// Saved by GlobalDataFile.
	public static int coins;
	public static int gems;
	public static bool[] mountUnlockArray = new bool[MOUNT_COUNT];
	public static CompoundDrawing[] drawingArray;

	public static AchievementManager achievementManager;
	public static DailyBonusController dailyBonusController = new DailyBonusController();
	public static LimitSalesController limitSalesController = new LimitSalesController();

	/// <summary>
	/// Reads the settings back from PlayerPrefs; a key never written gives the default.
	/// </summary>
	public static void InitialSettings()
	{
		musicSwitch = PlayerPrefs.GetInt("Music", 1) == 1;
		soundSwitch = PlayerPrefs.GetInt("Sound", 1) == 1;
		autoJump = PlayerPrefs.GetInt("AutoJump", 1) == 1;
		reverseYAxis = PlayerPrefs.GetInt("Reverse_Y_Axis", 0) == 1;
		showIndicator = PlayerPrefs.GetInt("ShowIndicator", 1) == 1;
		showNotification = PlayerPrefs.GetInt("ShowNotification", 1) == 1;

		// "SS" marks that the player chose a sensitivity; until then it is Medium.
		if (PlayerPrefs.GetInt("SS", 0) == 1)
		{
			sensitivityLevel = (SensitivityLevel)Mathf.Clamp(PlayerPrefs.GetInt("Sensitivity", 1), 0, 2);
		}
		else
		{
			sensitivityLevel = SensitivityLevel.Medium;
		}

		isRateShown = PlayerPrefs.GetInt("Rate", 0) == 1;
		isOpenedMoreGames = PlayerPrefs.GetInt("MoreGames", 0) == 1;

		// The main menu writes FIRSTGAME on the first open, so until then this is the first open.
		firstOpenGame = !PlayerPrefs.HasKey("FIRSTGAME");
	}

	/// <summary>
	/// Reward for a watched video: 3 gems for the first six videos, 50 coins after that.
	/// </summary>
	public static void GetVideoReward()
	{
		int count = PlayerPrefs.GetInt("VideoAdCount", 0);
		if (count <= 5)
		{
			gems += 3;
		}
		else
		{
			coins += 50;
		}
		PlayerPrefs.SetInt("VideoAdCount", count + 1);

		GlobalDataFile.SaveData();
	}
}
