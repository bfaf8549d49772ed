using UnityEngine;

// The "main" scene: the menu with its panels.
public static partial class Scenes
{
	static void BuildMain()
	{
		AddCamera();
		GameObject root = Root("MainUI");
		root.AddComponent<UIRoot>();
		MainUIController main = root.AddComponent<MainUIController>();
		main.uiRoot = root.GetComponent<UIRoot>();
		// The panels that the menu opens start hidden; the fake loading overlay starts shown.
		main.uiMain = Child<UIMain>(root, "uiMain", true);
		main.uiMain.gameObject.AddComponent<UIPanel>();
		main.uiInAppPurchase = Child<UIInAppPurchase>(root, "uiInAppPurchase", false);
		main.uiPurchaseComfirmation = Child<UIPurchaseConfirmationInMain>(root, "uiPurchaseComfirmation", false);
		EngineHost.LeaveEmpty(main.uiPurchaseComfirmation, "uiShop");
		main.uiQuit = Child<UIQuit>(root, "uiQuit", false);
		main.uiRate = Child<UIRate>(root, "uiRate", false);
		main.uiCredit = Child<UICredit>(root, "uiCredit", false);
		main.uiVideoReward = Child<UIVideoComfirmation>(root, "uiVideoReward", false).gameObject;
		main.uiIntro = Child<UIIntro>(root, "uiIntro", true);
		main.uiIntro.messagePosition = MessagePositions();
		main.uiIntro.messageEntry = MessageEntry(main.uiIntro.gameObject, "messageEntry");
		main.uiIntro.rightArrow = Child<UISprite>(main.uiIntro.gameObject, "rightArrow", false);
		main.uiIntro.rightArrow.gameObject.AddComponent<TweenPosition>();
	}
}
