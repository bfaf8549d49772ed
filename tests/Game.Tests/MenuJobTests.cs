/*
 * Plays the main menu through MenuTest's Start and Restart, clicking and typing into UI paths with
 * Run and reading labels, activity and sprites back. What carries from one start to the next lives
 * in PlayerPrefs and in files under SavePath, so many asserts read those directly after a Restart.
 * The first test alone does not call Returning and sees the first-start flow.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One test a menu screen, played through the host's "main" scene.
public class MenuJobTests : MenuTest
{
	const string Intro = "MainUI/uiIntro/messageEntry/description";
	const string Entry = "MainUI/uiSelect/worldList/UISelectWorldEntry(Clone)";

	[Fact]
	public void FirstStartLeadsToTheTutorialsAndTheNextStartToANewWorld()
	{
		Start();
		Assert.Equal(GlobalStringManager.dict["intro_open_tutorial"], Label(Intro));
		// On the first start only the tutorial button is enabled, and opening the tutorials
		// enables Play.
		Assert.True(Active("MainUI/uiMain/finger"));
		Assert.False(Enabled("MainUI/uiMain/btPlay"));
		Assert.False(Enabled("MainUI/uiMain/btOption"));
		Run("click MainUI/uiMain/btTutorial", "frames 2");
		Assert.True(Active("MainUI/uiTutorialSelect"));
		Assert.False(Active("MainUI/uiMain/finger"));
		Assert.True(Enabled("MainUI/uiMain/btPlay"));

		Restart();
		Assert.Equal(GlobalStringManager.dict["intro_open_play"], Label(Intro));
		Assert.False(Enabled("MainUI/uiMain/btTutorial"));
		Assert.True(Active("MainUI/uiMain/PlayFinger"));
		Run("click MainUI/uiMain/btPlay", "frames 2");
		Assert.Equal(GlobalStringManager.dict["intro_open_new_world"], Label(Intro));
		Assert.False(Enabled("MainUI/uiSelect/btClose"));
		Run("click MainUI/uiSelect/btCreate");
		Assert.True(AskedFor("interlude"));
		// With the default 1, the key must have been set to 0 by creating a world, not merely be
		// absent.
		Assert.Equal(0, PlayerPrefs.GetInt("FIRSTGAME", 1));
	}

	[Fact]
	public void WorldsAreCreatedRenamedAndDeletedAndKeptAcrossRestarts()
	{
		Returning();
		Start();
		Run("click MainUI/uiMain/btPlay", "click MainUI/uiSelect/btCreate");
		Assert.Equal(WorldInfoManager.FIRST_WORLD_ID, GlobalData.worldID);
		Assert.False(GlobalData.isTutorial);
		Assert.True(AskedFor("interlude"));

		Restart();
		Run("click MainUI/uiMain/btPlay");
		Assert.Equal("NOT CREATED", Label(Entry + "/txtTime"));
		Directory.CreateDirectory(SavePath("world10"));
		// The chunk file of 2048 zero bytes makes the size label read 2 KB, 2048 / 1024.
		File.WriteAllBytes(SavePath("world10/chunk.bin"), new byte[2048]);
		// Outside edit mode the delete button is hidden and the name takes no input.
		Run("click " + Entry + "/imgDelete", "type " + Entry + "/inputField Other");
		Assert.True(Active(Entry));
		// Edit mode on, the name typed, edit mode off commits the name, which the restart below
		// reads back.
		Run("click MainUI/uiSelect/btEdit", "type " + Entry + "/inputField My Farm", "click MainUI/uiSelect/btEdit");
		Assert.Equal("2 KB", Label(Entry + "/txtSize"));

		Restart();
		Run("click MainUI/uiMain/btPlay");
		Assert.Equal("My Farm", Label(Entry + "/nameLabel"));
		Assert.Equal("My Farm", WorldInfoManager.worldInfoList[0].name.ToString());
		Run("click MainUI/uiSelect/btEdit", "click " + Entry + "/imgDelete");
		Assert.False(Active(Entry));

		Restart();
		// Deleting removed both the list entry and the world10 folder, checked after a restart.
		Assert.Empty(WorldInfoManager.worldInfoList);
		Assert.False(Directory.Exists(SavePath("world10")));
	}

	[Fact]
	public void AWorldNamedWithoutASavedVillageNameKeepsItsNameWhenTheListMoves()
	{
		Returning();
		// worlds.txt holds a next-id line, then id,name lines; only world 10 gets a VILLAGE_G name
		// in PlayerPrefs.
		File.WriteAllText(SavePath("worlds.txt"), "next,12\n10,My Farm\n11,Castle Rock\n");
		PlayerPrefs.SetString("VILLAGE_G10", "My Farm");
		Start();
		Run("click MainUI/uiMain/btPlay", "click MainUI/uiSelect/btEdit", "click " + Entry + "/imgDelete");
		// Deleting world 10 moves Castle Rock to index 0, yet it keeps its name and its id 11 in
		// the file.
		Assert.Equal("Castle Rock", WorldInfoManager.worldInfoList[0].name.ToString());
		Assert.Equal("Castle Rock", Label(Entry + "/nameLabel"));
		Assert.Contains("11,Castle Rock", File.ReadAllText(SavePath("worlds.txt")));
	}

	[Fact]
	public void SettingsAreSavedAndReadBackOnTheNextStart()
	{
		Returning();
		Start();
		Run("click MainUI/uiMain/btOption", "click MainUI/uiSettings/btMusic", "click MainUI/uiSettings/btSound", "click MainUI/uiSettings/btSensitivity", "click MainUI/uiSettings/btReverseYAxis");
		Assert.False(Find("MainUI/backgroundMusic").GetComponent<AudioSource>().enabled);
		Assert.False(Find("ButtonSound").GetComponent<AudioSource>().enabled);
		// One click on sensitivity moves the label to High.
		Assert.Equal("High", Label("MainUI/uiSettings/btSensitivity/sensitivitySwitch"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
		Run("click MainUI/uiSettings/btCredit");
		Assert.True(Active("MainUI/uiCredit"));
		Run("click MainUI/uiCredit/btClose");
		Assert.False(Active("MainUI/uiCredit"));

		// What the next run starts with comes from the saved settings alone.
		GlobalData.musicSwitch = GlobalData.soundSwitch = true;
		GlobalData.sensitivityLevel = GlobalData.SensitivityLevel.Low;
		Restart();
		Assert.False(GlobalData.musicSwitch);
		Assert.False(GlobalData.soundSwitch);
		Assert.True(GlobalData.reverseYAxis);
		Assert.Equal(GlobalData.SensitivityLevel.High, GlobalData.sensitivityLevel);
		Assert.False(Find("MainUI/backgroundMusic").GetComponent<AudioSource>().enabled);
		Run("click MainUI/uiMain/btOption", "click MainUI/uiSettings/btMusic");
		// Switching music back on plays it, not only enables the source.
		Assert.True(Find("MainUI/backgroundMusic").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ACompleteAchievementIsClaimedOnce()
	{
		Returning();
		Start();
		GlobalData.achievementManager.achievementArray[0].AddCount(150);
		Run("click MainUI/uiMain/btPlay", "click MainUI/uiSelect/achievement");
		string entry = "MainUI/uiAchievement/scrollView/UIAchievementEntry(Clone)";
		// The 150 counts show as 100/100 against the first goal; once claimed, the same 150 count
		// toward a goal of 1000.
		Assert.Equal("100/100", Label(entry + "/progressSlider/txtProgress"));
		// The second click pays nothing: coins stay at 100.
		Run("click " + entry, "click " + entry);
		Assert.Equal(100, GlobalData.coins);
		Assert.Equal("150/1000", Label(entry + "/progressSlider/txtProgress"));
		Assert.Contains("achievement0=1,150", File.ReadAllText(SavePath("globaldata.txt")));
	}

	[Fact]
	public void TheDailyBonusShowsOnAReturnAndIsClaimedOnce()
	{
		Returning(false);
		Start();
		Assert.True(Active("MainUI/uiDailyBonus"));
		Assert.Equal("ui_image_day_open", SpriteName("MainUI/uiDailyBonus/day1/imgBackground"));
		// Two claims, one payment: the second click must not add to the 100 coins.
		Run("click MainUI/uiDailyBonus/btClaim", "click MainUI/uiDailyBonus/btClaim");
		Assert.Equal(100, GlobalData.coins);
		Assert.Equal("100", Label("MainUI/uiDailyBonus/objMoney/txtCoin"));
		Assert.Contains("bonusDays=1", File.ReadAllText(SavePath("globaldata.txt")));
		Run("click MainUI/uiDailyBonus/btClose");
		Assert.True(Active("MainUI/uiSelect"));
		// Shown once offline, then again online, the bonus shows its days again.
		GlobalData.isOnline = false;
		Run("click MainUI/uiSelect/btDailyBouns", "click MainUI/uiDailyBonus/btClose");
		GlobalData.isOnline = true;
		Run("click MainUI/uiSelect/btDailyBouns");
		Assert.True(Active("MainUI/uiDailyBonus/groupedOnline"));
		Run("click MainUI/uiDailyBonus/btClose");
		Run("click MainUI/uiSelect/btClose");
		// The coin label survives closing the screens and a restart.
		Assert.Equal("100", Label("MainUI/uiMain/txtCoin"));
		Restart();
		Assert.Equal("100", Label("MainUI/uiMain/txtCoin"));
	}

	[Fact]
	public void ShopScreensTradeGemsAndLeavePaymentsUnpaid()
	{
		Returning();
		Start();
		GlobalData.gems = 60;
		Run("click MainUI/uiMain/btCoin", "click MainUI/uiInAppPurchase/entry2", "click MainUI/uiInAppPurchase/tabVideo");
		// Entry 2 trades 50 of the 60 gems for 5500 coins, leaving 10.
		Assert.Equal(10, GlobalData.gems);
		Assert.Equal(5500, GlobalData.coins);
		Assert.Equal("10", Label("MainUI/uiInAppPurchase/objMoney/txtGem"));
		// Escape closes the purchase screen, and the limited-sale screen is opened by calling its
		// Show.
		Run("key Escape", "call MainUI/uiLimitSales Show");
		Assert.False(Active("MainUI/uiInAppPurchase"));
		Assert.Equal("10", Label("MainUI/uiMain/txtGem"));
		Assert.StartsWith("TIME LEFT: 7", Label("MainUI/uiLimitSales/leftTime"));
		Run("click MainUI/uiLimitSales/objBtBuy");
		// The log shows the payment failing, so ad-free stays off.
		Assert.Contains("RiseSdk: Pay 12 -> Failure", log);
		Assert.False(GlobalData.isAdFree);
		Run("call MainUI/uiPurchaseComfirmation ShowInAppPurchaseGem");
		Assert.True(Active("MainUI/uiInAppPurchase"));
		Assert.Equal(MoneyType.Gem, Find("MainUI/uiInAppPurchase").GetComponent<UIInAppPurchase>().purchaseType);
	}

	[Fact]
	public void RateMoreGamesBackKeyAndQuit()
	{
		Returning(false);
		// With the Rate key deleted, the rate dialog is up on start and its button is clicked.
		PlayerPrefs.DeleteKey("Rate");
		Start();
		Run("click MainUI/uiRate/btRate");
		Assert.Contains("RiseSdk: Rate (no store page)", log);
		Assert.False(Active("MainUI/uiRate"));
		Run("key Escape", "key Escape");
		Assert.True(Active("MainUI/uiMain"));
		// Escape on the main screen ends in an exit call, logged with no exit dialog.
		Run("click MainUI/uiMain/btMoreGames", "click MainUI/uiMain/btGem", "key Escape", "key Escape");
		Assert.Equal(1, PlayerPrefs.GetInt("MoreGames", 0));
		Assert.False(Active("MainUI/uiInAppPurchase"));
		Assert.Contains("RiseSdk: OnExit (no exit dialog)", log);
		Run("call MainUI/uiQuit Show", "click MainUI/uiQuit/btContainer/btQuit");
		Assert.True(EngineHost.quitRequested);
		// Quitting leaves globaldata.txt written.
		Assert.True(File.Exists(SavePath("globaldata.txt")));
	}

	[Fact]
	public void PickingATutorialEntersIt()
	{
		Returning();
		Start();
		Run("click MainUI/uiMain/btTutorial");
		Assert.Equal("Mounts", Label("MainUI/uiTutorialSelect/tutorialListView/tutorial6/nameLabel"));
		// The tutorial map's region files, loaded at the start, are given by name.
		string region = ChunkProvider.GetChunkName(3, 4);
		Assert.NotEmpty(LoadWWWFile.Instance.GetFileData(region));
		Assert.Equal(LoadWWWFile.Instance.tutorial_region_data[region], LoadWWWFile.Instance.GetFileData(region));
		Run("click MainUI/uiTutorialSelect/tutorialListView/tutorial3");
		Assert.True(GlobalData.isTutorial);
		// Tutorial 3 is entered as world ID 1.
		Assert.Equal(1, GlobalData.worldID);
		Assert.True(AskedFor("interlude"));
	}
}
