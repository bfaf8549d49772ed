/*
 * These tests enter a world through GameTest.EnterWorld and then drive the play HUD with Run
 * commands. The commands are show (a text dump of a UI subtree), click, get (a component field),
 * wait (seconds) and frames. Each test asserts on those dumps or on the game objects behind them.
 */
using UnityEngine;
using Xunit;

// The HUD in play: the quick bar, the compass, day and night, health and food.
public class PlayHudTests : GameTest
{
	World Enter()
	{
		// Uses the same EnterWorld arguments as the other suites.
		return EnterWorld(1, 0, 5);
	}

	// Links the package's stack of id into quick bar slot, as the package window does.
	static void ToQuickBar(World world, int slot, int id)
	{
		// AddItemIndex gives the package index of the stack of id, and SwitchItem links that index
		// to the slot. The bar is then redrawn explicitly so the next show reads the new link.
		world.itemPackage.SwitchItem(slot, world.itemPackage.AddItemIndex(id));
		GameSceneController.instance.uiPlaying.RefreshShortPackage();
	}

	[Fact]
	public void QuickBarShowsThePackageAndATapSelectsASlot()
	{
		World world = Enter();
		ToQuickBar(world, 1, 4);
		string bar = Run("show GameUI/uiPlaying/shortPackage");
		// The stack of item 4 holds 140 at the start. Carriage returns are removed so the dump
		// compares the same on any line ending.
		Assert.Contains("item1 [slot]\n    imgBt [icon4]\n    txtNum \"140\"", bar.Replace("\r", ""));

		Run("click GameUI/uiPlaying/shortPackage/item1");
		// Tapping slot 1 makes item 4 the held item and stores the slot in the static IsSelected.
		Assert.Equal("4", Run("get Player/Camera/HandHolder HandHolder.currentHoldItemId").Trim());
		Assert.Contains("item1 [slotSelected]", Run("show GameUI/uiPlaying/shortPackage"));
		Assert.Equal(1, ItemPackage.IsSelected);
	}

	[Fact]
	public void TheCompassShowsItsIndicatorWhileHeld()
	{
		World world = Enter();
		// The compass is added and put in slot 0 beside item 4 in slot 1, so switching slots
		// toggles objCompass.
		world.itemPackage.AddItem(Item.compass.id, 1);
		ToQuickBar(world, 0, Item.compass.id);
		ToQuickBar(world, 1, 4);

		Run("click GameUI/uiPlaying/shortPackage/item0");
		Assert.Contains("objCompass", Run("show GameUI/uiPlaying"));
		Run("click GameUI/uiPlaying/shortPackage/item1");
		Assert.DoesNotContain("objCompass", Run("show GameUI/uiPlaying"));
	}

	[Fact]
	public void NightFollowsDayAndDayFollowsNight()
	{
		World world = Enter();
		// A short day: 20 seconds, the night from 10 to 20.
		DayNightCycleController.instance.dayLength = 20;
		Run("wait 1");
		Assert.False(DayNightCycleController.instance.IsAtNight());
		Color day = Camera.main.backgroundColor;

		Run("wait 10");
		Assert.True(DayNightCycleController.instance.IsAtNight());
		// At night the blue of the camera background falls below a quarter of its daytime value.
		Assert.True(Camera.main.backgroundColor.b < day.b / 4);

		Run("wait 10");
		Assert.False(DayNightCycleController.instance.IsAtNight());
		// After a full 20-second cycle the colour comes back exactly and one survived day is
		// counted.
		Assert.Equal(day, Camera.main.backgroundColor);
		Assert.Equal(1, world.GetSurvivedDays());
	}

	[Fact]
	public void HealthAndFoodAreShown()
	{
		World world = Enter();
		// Half of maxHealth should fill 0.5. A food level of 5 fills 0.25, which means the food
		// bar's full scale is 20.
		world.player.health = world.player.maxHealth / 2;
		world.player.hungerController.foodLevel = 5;
		// One frame lets the HUD read the new values before the labels are checked.
		Run("frames 1");

		Assert.Equal("0.5", Run("get GameUI/uiPlaying/imgHealthContainer/imgHealth UISprite.fillAmount").Trim());
		Assert.Equal("0.25", Run("get GameUI/uiPlaying/imgFoodContainer/imgFood UISprite.fillAmount").Trim());
		Assert.Contains("foodValue \"5\"", Run("show GameUI/uiPlaying/objPlayerStatus"));
	}
}
