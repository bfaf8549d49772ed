using System;
using UnityEngine;

/// <summary>
/// Bridge to the Android side: ads, analytics, billing, the splash overlay and the date for the
/// daily bonus. No ad is ever ready here; analytics events are written to the log; payments go
/// through RiseSdk and count only when it answers Success.
/// </summary>
public class Platform
{
	// Bill id of the limited-sale bundle (UILimitSales).
	public const int LIMIT_SALES_BILL_ID = 12;

	public static bool isFakeLoadingHidden;
	// Seconds the loading overlay stays over the main menu after the menu starts.
	public static float fakeLoadingTimeLeft = 2f;

	public static void PlatformInit()
	{
		RiseSdkListener.OnPaymentEvent -= OnPaymentResult;
		RiseSdkListener.OnPaymentEvent += OnPaymentResult;

		GetServerTimeForDailyBonus();
	}

	/// <summary>
	/// The daily bonus counts days by this machine's clock.
	/// </summary>
	public static void GetServerTimeForDailyBonus()
	{
		GlobalData.dailyBonusController.SetServerTime(DateTime.Now);
		GlobalData.isOnline = true;
	}

	private static void OnPaymentResult(RiseSdk.PaymentResult result, int billId)
	{
		if (result == RiseSdk.PaymentResult.Success && billId == LIMIT_SALES_BILL_ID)
		{
			GlobalData.limitSalesController.OnPurchaseSuccess();
		}
	}

	public static void Purchase(int billId)
	{
		HomeKey.handAd = true;
		RiseSdk.Instance.Pay(billId);
	}

	// Loading overlay.

	public static void HideFakeLoading()
	{
		isFakeLoadingHidden = true;
	}

	/// <summary>
	/// Removes the native splash under the Unity view; the menu's own overlay stays until
	/// HideFakeLoading.
	/// </summary>
	public static void HideAndroidFakeLoading()
	{
		Debug.Log("Platform: native splash hidden");
	}

	// Full-screen ads: none is ever ready.

	public static void ShowFullScreen()
	{
		Debug.Log("Platform: ShowFullScreen (no ad ready)");
	}

	public static void ShowFullScreenExit()
	{
		Debug.Log("Platform: ShowFullScreenExit (no ad ready)");
	}

	public static bool IsFullScreenReady()
	{
		return false;
	}

	public static bool IsFullScreenShowing()
	{
		return false;
	}

	public static void CloseFullScreen()
	{
	}

	// Video ads: none is ever ready, so the reward method is never called.

	public static bool IsVideoReady()
	{
		return false;
	}

	public static void ShowVideoAd(string objName, string method, GameObject go)
	{
		Debug.Log("Platform: ShowVideoAd for " + objName + "." + method + " (no video ready)");
	}

	// Other views.

	public static void ShowMoreGames()
	{
		Debug.Log("Platform: ShowMoreGames (nothing to show)");
	}

	public static void ShowFeatureView(int position)
	{
	}

	public static void CloseFeatureView()
	{
	}

	public static void OnGameFinished()
	{
		Debug.Log("Platform: OnGameFinished");
	}

	// Analytics, written to the log.

	private static void LogEvent(string name, string value)
	{
		Debug.Log("Analytics: " + name + " " + value);
	}

	public static void FlurrySetting(int code)
	{
		LogEvent("Setting", code.ToString());
	}

	public static void FlurryPurchaseJump(int moneyType)
	{
		LogEvent("PurchaseJump", moneyType.ToString());
	}

	public static void FlurryAchievement(int index, int level)
	{
		LogEvent("Achievement", index + " " + level);
	}

	public static void FlurryDailyBonus(int day)
	{
		LogEvent("DailyBonus", day.ToString());
	}

	public static void FlurryMoreGames()
	{
		LogEvent("MoreGames", string.Empty);
	}

	public static void FlurryInventorySlot(int capacity)
	{
		LogEvent("InventorySlot", capacity.ToString());
	}

	public static void FlurryLimitedSales(int step)
	{
		LogEvent("LimitedSales", step.ToString());
	}

	public static void FlurryLimitedSalesTime(int halfDaysLeft)
	{
		LogEvent("LimitedSalesTime", halfDaysLeft.ToString());
	}

	public static void FlurryTutorialEnter(int id)
	{
		LogEvent("TutorialEnter", id.ToString());
	}

	public static void FlurryTutorialStay(int id)
	{
		LogEvent("TutorialStay", id.ToString());
	}

	public static void FlurryTutorialNext(int id)
	{
		LogEvent("TutorialNext", id.ToString());
	}

	public static void FlurryTutorialQuit(int id)
	{
		LogEvent("TutorialQuit", id.ToString());
	}

	public static void FlurryPortalCreate()
	{
		LogEvent("PortalCreate", string.Empty);
	}

	public static void FlurryDungeonSuccess(int dungeonIndex)
	{
		LogEvent("DungeonSuccess", dungeonIndex.ToString());
	}

	public static void FlurryCombatLevelUp(string name, int level)
	{
		LogEvent("CombatLevelUp", name + " " + level);
	}
}
