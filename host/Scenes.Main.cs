/*
 * Builds the main menu scene in code: a camera, a source for button sounds, and a MainUI root
 * whose panels are all created first and then filled by one builder each. The builders run only
 * after every panel exists because several of them wire buttons to other panels, such as the main
 * panel's shop buttons and the credits button. WiredButton, LabelChild, SpriteChild, ScrollList
 * and ScaleTween are shared helpers that the craft and death builders also call. The public pack
 * tables feed the purchase screen's entries by index.
 */
using UnityEngine;

// The "main" scene: the menu with its panels, their buttons wired to the handlers as the scene
// file wires them, the entry prefabs and the inspector tables (daily bonus days, purchase packs).
public static partial class Scenes
{
	// Coins, gems and the gem price of the coin packs of the purchase screen, by entry and bill id.
	public static readonly int[] CoinPacks = { 1000, 5500, 12000, 26000, 60000, 130000 };
	/// <summary>
	/// Parallel to CoinPacks, so entry i offers GemPacks[i] gems; all four tables need the same
	/// length, six here.
	/// </summary>
	public static readonly int[] GemPacks = { 20, 110, 240, 520, 1200, 2600 };
	public static readonly int[] CoinPackGemPrices = { 10, 50, 100, 200, 450, 900 };
	/// <summary>
	/// Price labels for the entries, used only as displayed text.
	/// </summary>
	static readonly string[] gemPackPrices = { "$0.99", "$4.99", "$9.99", "$19.99", "$39.99", "$79.99" };
	/// <summary>
	/// Tutorial names in list order; entry i is named "tutorial" + (i + 1).
	/// </summary>
	static readonly string[] tutorialNames = { "Basics", "Building", "Combat", "Farming and Food", "Portals", "Mounts" };

	static void BuildMain()
	{
		AddCamera();
		GameObject sound = Root("ButtonSound");
		// The sound controller plays through an AudioSource on the same object.
		sound.AddComponent<ButtonSoundController>().buttonAudio = sound.AddComponent<AudioSource>();
		GameObject root = Root("MainUI");
		root.AddComponent<UIRoot>();
		MainUIController main = root.AddComponent<MainUIController>();
		// Reads back the UIRoot added just above.
		main.uiRoot = root.GetComponent<UIRoot>();
		// The panels that the menu opens start hidden; the fake loading overlay starts shown.
		main.uiMain = Child<UIMain>(root, "uiMain", true);
		main.uiSelect = Child<UISelect>(root, "uiSelect", false);
		main.uiTutorialSelect = Child<UITutorialSelect>(root, "uiTutorialSelect", false);
		main.uiAchievement = Child<UIAchievement>(root, "uiAchievement", false);
		main.uiSettings = Child<UISettings>(root, "uiSettings", false);
		main.uiCredit = Child<UICredit>(root, "uiCredit", false);
		main.uiDailyBonus = Child<UIDailyBonus>(root, "uiDailyBonus", false);
		// Also kept in a local, because the main panel's + buttons target it.
		UIInAppPurchaseInMain shop = Child<UIInAppPurchaseInMain>(root, "uiInAppPurchase", false);
		main.uiInAppPurchase = shop;
		main.uiPurchaseComfirmation = Child<UIPurchaseConfirmationInMain>(root, "uiPurchaseComfirmation", false);
		main.uiQuit = Child<UIQuit>(root, "uiQuit", false);
		main.uiRate = Child<UIRate>(root, "uiRate", false);
		main.uiVideoReward = Child<UIVideoComfirmation>(root, "uiVideoReward", false).gameObject;
		// Not opened by the menu itself (its check is switched off); kept in the scene hidden.
		UILimitSales limitSales = Child<UILimitSales>(root, "uiLimitSales", false);
		main.uiIntro = Child<UIIntro>(root, "uiIntro", true);
		// The overlay's label shows "Loading..." from the start.
		main.uiFakeLoading = Child<UILabel>(root, "uiFakeLoading", true).gameObject;
		main.uiFakeLoading.GetComponent<UILabel>().text = "Loading...";

		// Each builder fills one panel; BuildMainPanel and BuildSettings wire buttons to the shop
		// and credits panels created above, so every panel must exist before any builder runs.
		BuildMainPanel(main, shop);
		BuildSelect(main);
		BuildTutorialSelect(main);
		TutorialMap();
		BuildAchievement(main);
		BuildSettings(main);
		BuildDailyBonus(main);
		BuildPurchase(shop);
		BuildPurchaseConfirmation(main.uiPurchaseComfirmation);
		BuildSmallPanels(main, limitSales);

		main.uiIntro.messagePosition = MessagePositions();
		main.uiIntro.messageEntry = MessageEntry(main.uiIntro.gameObject, "messageEntry");
		// The intro's arrow starts hidden and gets a position tween.
		main.uiIntro.rightArrow = Child<UISprite>(main.uiIntro.gameObject, "rightArrow", false);
		main.uiIntro.rightArrow.gameObject.AddComponent<TweenPosition>();
	}

	// A button that runs the handlers on click, as an inspector-wired UIButton.onClick does.
	static UIButton WiredButton(GameObject parent, string name, string caption, MonoBehaviour target, params string[] methods)
	{
		UIButton button = Child<UIButton>(parent, name, true);
		// A null caption skips the label, and with no method names the button gets no handler.
		if (caption != null)
		{
			button.gameObject.AddComponent<UILabel>().text = caption;
		}
		foreach (string method in methods)
		{
			// Handlers are added in order and bound to target by method name: btCredit runs
			// OpenCredit and then the credits panel's Show.
			button.onClick.Add(new EventDelegate(target, method));
		}
		return button;
	}

	static UILabel LabelChild(GameObject parent, string name, string text)
	{
		UILabel label = Child<UILabel>(parent, name, true);
		label.text = text;
		return label;
	}

	static UISprite SpriteChild(GameObject parent, string name, string spriteName, bool active)
	{
		UISprite sprite = Child<UISprite>(parent, name, active);
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A list that scrolls: its scroll bars stay empty, as in the scene.
	static UIScrollView ScrollList(GameObject parent, string name)
	{
		UIScrollView list = Child<UIScrollView>(parent, name, true);
		list.gameObject.AddComponent<UIPanel>();
		EngineHost.LeaveEmpty(list, "horizontalScrollBar");
		EngineHost.LeaveEmpty(list, "verticalScrollBar");
		return list;
	}

	static TweenScale ScaleTween(Component panel)
	{
		TweenScale tween = panel.gameObject.AddComponent<TweenScale>();
		// Grows from 0.1 on x and y over 0.2; the end scale is left at the tween's default.
		tween.from = new Vector3(0.1f, 0.1f, 1);
		tween.duration = 0.2f;
		return tween;
	}

	static void BuildMainPanel(MainUIController main, UIInAppPurchaseInMain shop)
	{
		UIMain ui = main.uiMain;
		GameObject go = ui.gameObject;
		go.AddComponent<UIPanel>();
		// The same button is stored on both the controller and the panel.
		main.btPlay = ui.Btplay = WiredButton(go, "btPlay", "PLAY", main, "EnterWorldSelect");
		main.btTutorial = WiredButton(go, "btTutorial", "TUTORIAL", main, "EnterTutorialSelect");
		main.btOption = ui.btOption = WiredButton(go, "btOption", "OPTIONS", main, "EnterSettings");
		WiredButton(go, "btMoreGames", "MORE GAMES", main, "HandleMoreGames");
		WiredButton(go, "btVideo", "FREE GEMS", main, "ShowVideoAd");
		// The + buttons open the shop on its coin or gem tab.
		WiredButton(go, "btCoin", "+", shop, "ShowTabCoin");
		WiredButton(go, "btGem", "+", shop, "ShowTabGem");
		main.txtCoin = LabelChild(go, "txtCoin", "");
		main.txtGem = LabelChild(go, "txtGem", "");
		ui.imgAchievementPrompt = SpriteChild(go, "imgAchievementPrompt", "ui_image_prompt", true);
		ui.imgDailyBonusPrompt = SpriteChild(go, "imgDailyBonusPrompt", "ui_image_prompt", true);
		ui.imgMoreGamesPrompt = SpriteChild(go, "imgMoreGamesPrompt", "ui_image_prompt", true);
		// The sale sprite starts hidden, as do both finger sprites below.
		ui.imgLimitSales = SpriteChild(go, "imgLimitSales", "ui_image_sale", false);
		ui.finger = SpriteChild(go, "finger", "ui_image_finger", false);
		main.PlayFinger = SpriteChild(go, "PlayFinger", "ui_image_finger", false).gameObject;
	}

	static void BuildSelect(MainUIController main)
	{
		UISelect select = main.uiSelect;
		GameObject go = select.gameObject;
		go.AddComponent<UIPanel>();
		select.imgEdit = SpriteChild(go, "imgEdit", "ui_button_edit", true);
		// The edit button swaps between these two sprites.
		select.normalSpriteName = "ui_button_edit";
		select.editSpriteName = "ui_button_done";
		select.worldList = ScrollList(go, "worldList");
		select.listFirstPos = Child<Transform>(go, "listFirstPos", true);
		select.listFirstPos.localPosition = new Vector3(0, 150, 0);
		// The list starts at y 150, with -110 as its entry offset.
		select.listOffset = -110;
		select.NewFinger = SpriteChild(go, "NewFinger", "ui_image_finger", false).gameObject;
		select.btClose = WiredButton(go, "btClose", "BACK", main, "HideWorldSelect");
		select.btShowAd = WiredButton(go, "btShowAd", "FREE GEMS", main, "ShowVideoAd");
		select.btDailyBouns = WiredButton(go, "btDailyBouns", "DAILY BONUS", main, "EnterDailyBonus");
		select.achievement = WiredButton(go, "achievement", "ACHIEVEMENTS", main, "EnterAchievement");
		select.btEdit = WiredButton(go, "btEdit", "EDIT", select, "ChangeMode");
		WiredButton(go, "btCreate", "NEW WORLD", select, "CreateNewWorld");

		// The world row prefab: one button, a name input with its labels, and a delete button.
		GameObject prefab = EngineHost.CreatePrefab("UISelectWorldEntry");
		UISelectWorldEntry entry = prefab.AddComponent<UISelectWorldEntry>();
		prefab.AddComponent<UIEventListener>();
		// The row's button array holds the single UIButton on the prefab.
		entry.buttonArray = new UIButton[] { prefab.AddComponent<UIButton>() };
		EngineHost.LeaveEmpty(entry, "uiSelect");
		entry.nameLabel = LabelChild(prefab, "nameLabel", "");
		entry.inputField = Child<UIInput>(prefab, "inputField", true);
		// The input edits the name label's text.
		entry.inputField.label = entry.nameLabel;
		entry.inputBoxCollider = entry.inputField.gameObject.AddComponent<BoxCollider>();
		entry.txtTime = LabelChild(prefab, "txtTime", "");
		entry.txtSize = LabelChild(prefab, "txtSize", "");
		entry.outBoundary = SpriteChild(prefab, "outBoundary", "ui_image_boundary", true);
		entry.imgDelete = SpriteChild(prefab, "imgDelete", "ui_button_delete", true);
		// Delete is bound on the row's own component.
		entry.imgDelete.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(entry, "Delete"));
		select.worldEntryPrefab = prefab;
	}

	static void BuildTutorialSelect(MainUIController main)
	{
		UITutorialSelect tutorials = main.uiTutorialSelect;
		GameObject go = tutorials.gameObject;
		tutorials.tutorialListView = ScrollList(go, "tutorialListView");
		tutorials.uiTutorialEntrys = new System.Collections.Generic.List<UISelectTutorialEntry>();
		for (int i = 0; i < tutorialNames.Length; i++)
		{
			UISelectTutorialEntry entry = Child<UISelectTutorialEntry>(tutorials.tutorialListView.gameObject, "tutorial" + (i + 1), true);
			entry.gameObject.AddComponent<UIEventListener>();
			// Rows step 110 down from 150: tutorial1 sits at 150 and tutorial6 at -400.
			entry.transform.localPosition = new Vector3(0, 150 - 110 * i, 0);
			entry.nameLabel = LabelChild(entry.gameObject, "nameLabel", tutorialNames[i]);
			tutorials.uiTutorialEntrys.Add(entry);
		}
		WiredButton(go, "btClose", "BACK", main, "HideTutorialSelect");
	}

	static void BuildAchievement(MainUIController main)
	{
		UIAchievement achievements = main.uiAchievement;
		GameObject go = achievements.gameObject;
		achievements.scrollView = ScrollList(go, "scrollView");
		achievements.listFirstPos = Child<Transform>(go, "listFirstPos", true);
		achievements.listFirstPos.localPosition = new Vector3(0, 150, 0);
		// The list starts at y 150, with -100 as its entry offset.
		achievements.listOffset = -100;
		achievements.scaleTweener = ScaleTween(achievements);
		WiredButton(go, "btClose", "BACK", main, "HideAchievement");

		GameObject prefab = EngineHost.CreatePrefab("UIAchievementEntry");
		UIAchievementEntry entry = prefab.AddComponent<UIAchievementEntry>();
		prefab.AddComponent<UIEventListener>();
		EngineHost.LeaveEmpty(entry, "uiAchievement");
		entry.grayStarSpriteName = "ui_image_star_gray";
		entry.normalStarSpriteName = "ui_image_star";
		entry.coinSpriteName = "ui_image_jingbi";
		entry.gemSpriteName = "ui_image_baoshi";
		entry.completedBtSpriteName = "ui_button_claim";
		entry.normalBtSpriteName = "ui_button_locked";
		entry.imgBt = SpriteChild(prefab, "imgBt", "", true);
		// Three star sprites, switched between the gray and normal star names set above.
		entry.imgStarArray = new UISprite[] { SpriteChild(prefab, "star1", "", true), SpriteChild(prefab, "star2", "", true), SpriteChild(prefab, "star3", "", true) };
		entry.progressSlider = Child<UISlider>(prefab, "progressSlider", true);
		entry.txtProgress = LabelChild(entry.progressSlider.gameObject, "txtProgress", "");
		achievements.achievementEntryPrefab = prefab;
	}

	static void BuildSettings(MainUIController main)
	{
		UISettings settings = main.uiSettings;
		GameObject go = settings.gameObject;
		settings.onSpriteName = "ui_button_on";
		settings.offSpriteName = "ui_button_off";
		settings.sensitivitySpriteNames = new string[] { "ui_sensitivity_low", "ui_sensitivity_medium", "ui_sensitivity_high" };
		settings.scaleTweener = ScaleTween(settings);
		// Each switch is a button with an image child and a label child; bt is reused for the next
		// switch.
		GameObject bt = WiredButton(go, "btAutoJump", "AUTO JUMP", settings, "SwitchAutoJump").gameObject;
		settings.imgAutoJump = SpriteChild(bt, "imgAutoJump", "", true);
		settings.autoJumpSwitch = LabelChild(bt, "autoJumpSwitch", "");
		bt = WiredButton(go, "btMusic", "MUSIC", settings, "SwitchMusic").gameObject;
		settings.imgMusic = SpriteChild(bt, "imgMusic", "", true);
		settings.musicSwitch = LabelChild(bt, "musicSwitch", "");
		bt = WiredButton(go, "btSound", "SOUND", settings, "SwitchSound").gameObject;
		settings.imgSound = SpriteChild(bt, "imgSound", "", true);
		settings.soundSwitch = LabelChild(bt, "soundSwitch", "");
		bt = WiredButton(go, "btReverseYAxis", "REVERSE Y AXIS", settings, "ReverseYAxis").gameObject;
		settings.imgReverseYAsxis = SpriteChild(bt, "imgReverseYAsxis", "", true);
		settings.reverseYAxisSwitch = LabelChild(bt, "reverseYAxisSwitch", "");
		bt = WiredButton(go, "btSensitivity", "SENSITIVITY", settings, "ChangeSensitivity").gameObject;
		settings.imgSensitivity = SpriteChild(bt, "imgSensitivity", "", true);
		settings.sensitivitySwitch = LabelChild(bt, "sensitivitySwitch", "");
		bt = WiredButton(go, "btIndicator", "INDICATOR", settings, "ChangeIndicator").gameObject;
		settings.imgIndicator = SpriteChild(bt, "imgIndicator", "", true);
		settings.indicatorSwitch = LabelChild(bt, "indicatorSwitch", "");
		bt = WiredButton(go, "btNotification", "NOTIFICATION", settings, "ChangeNotification").gameObject;
		settings.imgNotification = SpriteChild(bt, "imgNotification", "", true);
		settings.notificationSwitch = LabelChild(bt, "notificationSwitch", "");
		WiredButton(go, "btCredit", "CREDITS", settings, "OpenCredit").onClick.Add(new EventDelegate(main.uiCredit, "Show"));
		WiredButton(go, "btClose", "BACK", main, "HideSettings");

		// The credits panel gets its own scale tween, text and close button.
		main.uiCredit.scaleTweener = ScaleTween(main.uiCredit);
		LabelChild(main.uiCredit.gameObject, "txtCredit", "Made with care by the game's team. Thanks for playing!");
		WiredButton(main.uiCredit.gameObject, "btClose", "CLOSE", main.uiCredit, "Hide");
	}

	static void BuildDailyBonus(MainUIController main)
	{
		UIDailyBonus bonus = main.uiDailyBonus;
		GameObject go = bonus.gameObject;
		bonus.scaleTweener = ScaleTween(bonus);
		bonus.BtClaimedSpriteName = "ui_button_claimed";
		bonus.BtUnClaimedSpriteName = "ui_button_claim";
		// Day 7 gives mount 4; once that mount is unlocked it gives the extra coins and gems.
		UIDailyBonusEntry.BonusType[] types = { UIDailyBonusEntry.BonusType.Coin, UIDailyBonusEntry.BonusType.Gem, UIDailyBonusEntry.BonusType.Coin,
			UIDailyBonusEntry.BonusType.Gem, UIDailyBonusEntry.BonusType.Coin, UIDailyBonusEntry.BonusType.Gem, UIDailyBonusEntry.BonusType.Mount };
		// Parallel to types: day 1 gives 100 coins, day 2 gives 5 gems, and day 7 gives mount 4.
		int[] amounts = { 100, 5, 300, 10, 500, 20, 4 };
		bonus.entryList = new UIDailyBonusEntry[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			UIDailyBonusEntry entry = Child<UIDailyBonusEntry>(go, "day" + (i + 1), true);
			entry.bonusType = types[i];
			entry.bonusAmount = amounts[i];
			entry.unclaimSpriteName = "ui_image_day_open";
			entry.claimedSpriteName = "ui_image_day";
			entry.scaleTweener = ScaleTween(entry);
			entry.imgBackground = SpriteChild(entry.gameObject, "imgBackground", "", true);
			entry.imgCheck = SpriteChild(entry.gameObject, "imgCheck", "ui_image_check", true);
			// Only days 1 to 6 get an amount label; day 7 uses the mount and money objects below.
			if (i < 6)
			{
				// Any type other than Coin takes the GEMS suffix, so day 2 reads "5 GEMS".
				LabelChild(entry.gameObject, "txtBonus", amounts[i] + (types[i] == UIDailyBonusEntry.BonusType.Coin ? " COINS" : " GEMS"));
			}
			bonus.entryList[i] = entry;
		}
		// Index 6 is day 7.
		bonus.entryList[6].extraCoinAmount = 1000;
		bonus.entryList[6].extraGemAmount = 30;
		bonus.obj7thMount = LabelChild(bonus.entryList[6].gameObject, "obj7thMount", "A MOUNT").gameObject;
		bonus.obj7thMoney = LabelChild(bonus.entryList[6].gameObject, "obj7thMoney", "1000 COINS + 30 GEMS").gameObject;
		// No caption; the button shows a sprite and a child named "label" instead.
		bonus.btClaim = WiredButton(go, "btClaim", null, bonus, "Claim");
		bonus.btClaim.gameObject.AddComponent<UISprite>();
		LabelChild(bonus.btClaim.gameObject, "label", "CLAIM");
		// The money display starts hidden.
		bonus.objMoney = Child<UISprite>(go, "objMoney", false).gameObject;
		bonus.txtCoin = LabelChild(bonus.objMoney, "txtCoin", "");
		bonus.txtGem = LabelChild(bonus.objMoney, "txtGem", "");
		bonus.txtOffline = LabelChild(go, "txtOffline", "Connect to the internet to get your daily bonus.");
		WiredButton(go, "btClose", "CLOSE", main, "HideDailyBonus");
	}

	static void BuildPurchase(UIInAppPurchaseInMain shop)
	{
		GameObject go = shop.gameObject;
		// The shop is given the shared public arrays themselves.
		shop.coinCount = CoinPacks;
		shop.gemCount = GemPacks;
		shop.payGemCount = CoinPackGemPrices;
		shop.normalTabGemSpriteName = "ui_tab_gem";
		shop.normalTabGoldSpriteName = "ui_tab_coin";
		shop.normalTabSpriteName = "ui_tab_selected";
		shop.highLightTabSpriteName = "ui_tab_highlight";
		shop.normalCoinTitleSpriteName = "ui_title_coin";
		shop.highLightCoinTitleSpriteName = "ui_title_coin_highlight";
		shop.normalGemTitleSpriteName = "ui_title_gem";
		shop.highLightGemTitleSpriteName = "ui_title_gem_highlight";
		UIButton tabCoin = WiredButton(go, "tabCoin", null, shop, "SwitchTabCoin");
		UIButton tabGem = WiredButton(go, "tabGem", null, shop, "SwitchTabGem");
		// Tabs go in coin then gem order, and the titles follow the same order.
		shop.btTabs = new UISprite[] { tabCoin.gameObject.AddComponent<UISprite>(), tabGem.gameObject.AddComponent<UISprite>() };
		shop.btTitles = new UISprite[] { SpriteChild(tabCoin.gameObject, "title", "ui_title_coin", true), SpriteChild(tabGem.gameObject, "title", "ui_title_gem", true) };
		shop.tabVideo = WiredButton(go, "tabVideo", "FREE GEMS", shop, "ShowAd").gameObject;
		shop.objMoney = Child<UISprite>(go, "objMoney", true).gameObject;
		shop.txtCoin = LabelChild(shop.objMoney, "txtCoin", "");
		shop.txtGem = LabelChild(shop.objMoney, "txtGem", "");
		// One entry per coin pack; each row reads index i from all four tables.
		shop.uiInAppPurchaseEntrys = new UIInAppPurchaseEntry[CoinPacks.Length];
		for (int i = 0; i < CoinPacks.Length; i++)
		{
			// The button is built with no target or handler; OnPurchase is bound afterwards so the
			// new entry component can be its target.
			UIInAppPurchaseEntry entry = WiredButton(go, "entry" + (i + 1), null, null).gameObject.AddComponent<UIInAppPurchaseEntry>();
			entry.GetComponent<UIButton>().onClick.Add(new EventDelegate(entry, "OnPurchase"));
			GameObject e = entry.gameObject;
			entry.imgCoin = SpriteChild(e, "imgCoin", "ui_image_jingbi", true);
			entry.imgCoinMultipler = LabelChild(e, "imgCoinMultipler", "x");
			entry.imgCoinAmount = LabelChild(e, "imgCoinAmount", CoinPacks[i].ToString());
			entry.imgGem = SpriteChild(e, "imgGem", "ui_image_baoshi", true);
			entry.imgGemMultipler = LabelChild(e, "imgGemMultipler", "x");
			entry.imgGemAmount = LabelChild(e, "imgGemAmount", GemPacks[i].ToString());
			entry.imgDollar = SpriteChild(e, "imgDollar", "ui_image_dollar", true);
			entry.imgMoneyAmount = LabelChild(e, "imgMoneyAmount", gemPackPrices[i]);
			entry.imgDollar2 = SpriteChild(e, "imgDollar2", "ui_image_baoshi", true);
			entry.imgMoneyAmount2 = LabelChild(e, "imgMoneyAmount2", CoinPackGemPrices[i].ToString());
			shop.uiInAppPurchaseEntrys[i] = entry;
		}
		WiredButton(go, "btClose", "CLOSE", shop, "Hide");
	}

	static void BuildPurchaseConfirmation(UIPurchaseConfirmationInMain confirmation)
	{
		GameObject go = confirmation.gameObject;
		EngineHost.LeaveEmpty(confirmation, "uiShop");
		// The field points at the panel's own object.
		confirmation.uiPurchaseComfirmation = go;
		confirmation.coinSpriteName = "ui_image_jingbi";
		confirmation.gemSpriteName = "ui_image_baoshi";
		confirmation.objMoney = Child<UISprite>(go, "objMoney", true).gameObject;
		confirmation.txtCoin = LabelChild(confirmation.objMoney, "txtCoin", "");
		confirmation.txtGem = LabelChild(confirmation.objMoney, "txtGem", "");
		WiredButton(go, "btConfirm", "OK", confirmation, "OnComfirm");
		WiredButton(go, "btCancel", "CANCEL", confirmation, "Hide");
		WiredButton(go, "btCoin", "+", confirmation, "ShowInAppPurchaseCoin");
		WiredButton(go, "btGem", "+", confirmation, "ShowInAppPurchaseGem");
	}

	static void BuildSmallPanels(MainUIController main, UILimitSales limitSales)
	{
		UIQuit quit = main.uiQuit;
		// The Normal and NoAd layouts mirror each other: Normal puts the title at -40 and -120 and
		// the buttons at 120 and 40, while NoAd swaps the two ranges.
		quit.titlePositionTopNormal = -40;
		quit.titlePositionBottomNormal = -120;
		quit.btPositionTopNormal = 120;
		quit.btPositionBottomNormal = 40;
		quit.titlePositionTopNoAd = 120;
		quit.titlePositionBottomNoAd = 40;
		quit.btPositionTopNoAd = -40;
		quit.btPositionBottomNoAd = -120;
		quit.titleContainer = LabelChild(quit.gameObject, "titleContainer", "Do you want to quit?");
		// Both buttons sit in this container, so moving it moves them together.
		quit.btContainer = Child<UIWidget>(quit.gameObject, "btContainer", true);
		WiredButton(quit.btContainer.gameObject, "btQuit", "QUIT", quit, "HandleQuitEvent");
		WiredButton(quit.btContainer.gameObject, "btCancel", "CANCEL", quit, "Hide");

		LabelChild(main.uiRate.gameObject, "txtRate", "Enjoying the game? Please rate it!");
		WiredButton(main.uiRate.gameObject, "btRate", "RATE", main.uiRate, "ToRate");
		WiredButton(main.uiRate.gameObject, "btLater", "LATER", main.uiRate, "HandleRateEvent");

		UIVideoComfirmation video = main.uiVideoReward.GetComponent<UIVideoComfirmation>();
		// These two references are left unset.
		EngineHost.LeaveEmpty(video, "rewardPanel");
		EngineHost.LeaveEmpty(video, "purchase");
		LabelChild(video.gameObject, "txtReward", "You got a reward:");
		video.type = SpriteChild(video.gameObject, "type", "", true);
		video.priceText = LabelChild(video.gameObject, "priceText", "");
		WiredButton(video.gameObject, "btOk", "OK", video, "Hide");

		GameObject go = limitSales.gameObject;
		limitSales.scaleTweener = ScaleTween(limitSales);
		// The offer panel gets its own scale tween, text and countdown label.
		LabelChild(go, "txtOffer", "Limited offer: two drawings, 2000 coins and no ads");
		limitSales.leftTime = LabelChild(go, "leftTime", "");
		// The money display starts hidden.
		limitSales.objMoney = Child<UISprite>(go, "objMoney", false).gameObject;
		limitSales.txtCoin = LabelChild(limitSales.objMoney, "txtCoin", "");
		limitSales.txtGem = LabelChild(limitSales.objMoney, "txtGem", "");
		limitSales.objBtBuy = WiredButton(go, "objBtBuy", "BUY $4.99", limitSales, "OnBuy").gameObject;
		WiredButton(go, "btCoin", "+", limitSales, "ShowInAppPurchaseCoin");
		WiredButton(go, "btGem", "+", limitSales, "ShowInAppPurchaseGem");
		WiredButton(go, "btClose", "CLOSE", limitSales, "Hide");
	}
}
