/*
 * These tests check the menu rules in two ways: by calling the achievement and daily bonus objects
 * directly, and by driving the menu screens with Run click commands. Every test reads the results
 * from the static GlobalData balances and from the log lines. The screen tests first call
 * Returning and Start from MenuTest, or they write a save before Start. Since GlobalData is
 * shared, each test sets the balances it asserts on.
 */
using System;
using UnityEngine;
using Xunit;

// The rules the menu screens rest on: achievement levels, the daily bonus run, the coin trade and
// the unpaid purchases.
public class MenuRuleTests : MenuTest
{
	[Fact]
	public void AnAchievementPaysEachLevelOnceAndEndsAtLevelThree()
	{
		// Both balances start at zero because the asserts compare absolute totals in static
		// GlobalData.
		GlobalData.coins = GlobalData.gems = 0;
		Achievement a = new Achievement();
		a.type = Achievement.AchievementType.KillCount;
		a.targetID = 3;
		a.goals = new int[] { 10, 50, 200 };
		a.bonusAmounts = new int[] { 100, 500, 2000 };
		a.description = "Defeat {0}.";
		AchievementManager manager = new AchievementManager(new Achievement[] { a });
		// Nine kills of target 3 stay below the first goal of 10, and kills of id 4 are not
		// counted. So nothing is unchecked, and OnComplete pays nothing.
		manager.AddKillCount(3, 9);
		manager.AddKillCount(4, 5);
		Assert.False(manager.HasUnchecked());
		a.OnComplete();
		Assert.Equal(0, GlobalData.coins);

		// The tenth kill reaches goal 10. Two OnComplete calls pay 100 only once, raise Level to 1
		// and move the description to the next goal of 50.
		manager.AddKillCount(3, 1);
		Assert.True(a.CheckComplete());
		a.OnComplete();
		a.OnComplete();
		Assert.Equal(100, GlobalData.coins);
		Assert.Equal(1, a.Level);
		Assert.Equal("Defeat 50.", a.GetDescription());

		// With 510 kills both 50 and 200 are passed. The calls pay 500 and then 2000, which makes
		// 100+500+2000 = 2600, and the third call pays nothing at MAX_LEVEL. Progress is capped at
		// the last goal, so it reads "200/200" although the count is past it.
		manager.AddKillCount(3, 500);
		a.OnComplete();
		a.OnComplete();
		a.OnComplete();
		Assert.Equal(2600, GlobalData.coins);
		Assert.Equal(Achievement.MAX_LEVEL, a.Level);
		Assert.False(a.CheckComplete());
		Assert.Equal("200/200", a.GetProgressStr());

		// This achievement is built without a manager. AddCount(1) meets goal 1, and BonusType.Gem
		// pays the 5 into gems, not coins.
		Achievement gem = new Achievement();
		gem.goals = new int[] { 1, 2, 3 };
		gem.bonusAmounts = new int[] { 5, 10, 30 };
		gem.bonusType = Achievement.BonusType.Gem;
		gem.AddCount(1);
		gem.OnComplete();
		Assert.Equal(5, GlobalData.gems);
	}

	[Fact]
	public void TheDailyBonusRunGoesOnNextDayAndRestartsAfterAMissedDayOrAWeek()
	{
		// A fixed day is used so the day comparisons don't depend on the clock.
		DateTime today = new DateTime(2030, 5, 10);
		DailyBonusController bonus = new DailyBonusController();
		// The saved run is 3 days, last claimed yesterday. Until a server time is set, no bonus is
		// shown.
		bonus.SetSavedState(3, today.AddDays(-1));
		Assert.False(bonus.NeedShowDailyBonus());
		// A server time one day after the last claim shows the bonus. The count stays 3 until
		// SetContinousLoginDays claims it, which makes it 4 and hides the bonus.
		bonus.SetServerTime(today.AddHours(15));
		Assert.True(bonus.NeedShowDailyBonus());
		Assert.Equal(3, bonus.continousLoginDays);
		bonus.SetContinousLoginDays();
		Assert.Equal(4, bonus.continousLoginDays);
		Assert.False(bonus.NeedShowDailyBonus());

		// A claim two days back means a day was missed: the run drops to 0, but the bonus is still
		// shown.
		bonus.SetSavedState(3, today.AddDays(-2));
		bonus.SetServerTime(today);
		Assert.Equal(0, bonus.continousLoginDays);
		Assert.True(bonus.NeedShowDailyBonus());

		// A full run of BONUS_DAYS restarts at 0 even when the next day follows on time.
		bonus.SetSavedState(DailyBonusController.BONUS_DAYS, today.AddDays(-1));
		bonus.SetServerTime(today);
		Assert.Equal(0, bonus.continousLoginDays);
	}

	[Fact]
	public void TheSeventhDayUnlocksTheMountAndThenGivesMoney()
	{
		// A save of 6 days claimed yesterday makes today the seventh day.
		Returning(false);
		WriteSave(6, DateTime.Now.AddDays(-1));
		Start();
		Assert.True(Active("MainUI/uiDailyBonus/day7/obj7thMount"));
		Run("click MainUI/uiDailyBonus/btClaim");
		// The first seventh day unlocks mount 4 and pays no coins.
		Assert.True(GlobalData.mountUnlockArray[4]);
		Assert.Equal(0, GlobalData.coins);

		// A week later, on the seventh day of a new run.
		GlobalData.dailyBonusController.SetSavedState(6, DateTime.Now.AddDays(-1));
		// The mount is already unlocked, so the seventh day of the new run shows the money variant
		// instead. It pays 1000 coins and 30 gems.
		Restart();
		Assert.True(Active("MainUI/uiDailyBonus/day7/obj7thMoney"));
		Run("click MainUI/uiDailyBonus/btClaim");
		Assert.Equal(1000, GlobalData.coins);
		Assert.Equal(30, GlobalData.gems);
	}

	[Fact]
	public void TheCoinTradeRefusesWithoutEnoughGems()
	{
		Returning();
		Start();
		GlobalData.gems = 9;
		// Nine gems are too few for the first trade entry: a toast is logged and neither balance
		// moves.
		Run("click MainUI/uiMain/btCoin", "click MainUI/uiInAppPurchase/entry1");
		Assert.Contains(log, line => line.StartsWith("Toast: "));
		Assert.Equal(9, GlobalData.gems);
		Assert.Equal(0, GlobalData.coins);
	}

	[Fact]
	public void PurchasesGiveNothingUnlessTheBillingAnswersPaid()
	{
		Returning();
		Start();
		// The billing stub answers failure by default, so the pay is logged as a failure and no
		// gems are given.
		Run("click MainUI/uiMain/btGem", "click MainUI/uiInAppPurchase/entry2");
		Assert.Contains("RiseSdk: Pay 1 -> Failure", log);
		Assert.Equal(0, GlobalData.gems);
		try
		{
			// The paid answer is static stub state; the finally block puts it back so it cannot
			// leak into other tests.
			RiseSdk.AnswerPaidForTest(true);
			Run("click MainUI/uiInAppPurchase/entry2");
		}
		finally
		{
			RiseSdk.AnswerPaidForTest(false);
		}
		// entry2 matches pack index 1, so the paid purchase adds exactly GemPacks[1].
		Assert.Equal(Scenes.GemPacks[1], GlobalData.gems);
	}
}
