/*
 * One test loads the loading scene and waits until it has opened the main menu, with the strings,
 * achievements, expand prices and drawings loaded and no error lines logged.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LoadingSceneLoadsTheTablesAndOpensTheMainMenu()
	{
		EngineHost.LoadScene(Scenes.Loading);
		// 300 frames give the loading scene time to finish and switch to the main scene.
		Run("frames 300");

		Assert.Equal(Scenes.Main, EngineHost.currentScene);
		Assert.True(EngineHost.Find("MainUI/uiMain").activeSelf);
		Assert.False(EngineHost.Find("MainUI/uiFakeLoading").activeSelf);
		Assert.Equal("Tap Play to choose a world.", GlobalStringManager.dict["intro_open_play"]);
		Assert.NotEmpty(GlobalData.achievementManager.achievementArray);
		Assert.NotEmpty(ItemPackage.expandPrice);
		Assert.True(GlobalData.drawingArray.Length >= 2);
		// The log must have no exceptions and none of the listed marker prefixes.
		Assert.DoesNotContain(log, line => line.StartsWith("Exception") || line.StartsWith("1111") || line.StartsWith("2222") || line.StartsWith("3333") || line.StartsWith("4444"));
	}
}
