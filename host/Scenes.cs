using UnityEngine;

// The scene table: each builder makes the scene's root objects with their components and sets the
// inspector values the jobs need; the engine stand-in fills the remaining references as a scene
// file would.
public static class Scenes
{
	public const string Loading = "Loading";
	public const string Main = "main";
	public const string TestSdk = "TestSdk";

	public static void Register()
	{
		EngineHost.RegisterScene(Loading, BuildLoading);
		EngineHost.RegisterScene(Main, BuildMain);
		EngineHost.RegisterScene(TestSdk, BuildTestSdk);
	}

	static GameObject Root(string name)
	{
		return new GameObject(name);
	}

	static void AddCamera()
	{
		GameObject camera = Root("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}

	static void BuildLoading()
	{
		AddCamera();
		GameObject root = Root("Loading");
		root.AddComponent<UIRoot>();
		root.AddComponent<LoadingSceneController>().uiRoot = root.GetComponent<UIRoot>();
	}

	// A child object named after its field, carrying the component, shown or hidden as the scene
	// file keeps it.
	static T Child<T>(GameObject parent, string name, bool active) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	// Message anchors of the intro and tutorial messages, one for each UIMessage.MessagePosition.
	public static Vector3[] MessagePositions()
	{
		return new Vector3[] { Vector3.zero, new Vector3(0, 250, 0), new Vector3(400, 0, 0), new Vector3(-400, 0, 0), new Vector3(0, -250, 0) };
	}

	// A message that zooms in when shown and out when done, as the intro and the tutorials show it.
	public static UITutorialMessageEntry MessageEntry(GameObject parent, string name)
	{
		UITutorialMessageEntry entry = Child<UITutorialMessageEntry>(parent, name, false);
		entry.zoomAnimation = new UIAnimationZoom();
		entry.zoomAnimation.target = entry.transform;
		entry.zoomAnimation.minScale = new Vector3(0.1f, 0.1f, 1);
		entry.zoomAnimation.maxScale = Vector3.one;
		entry.zoomAnimation.zoomSpeed = new Vector3(4, 4, 0);
		return entry;
	}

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

	static void BuildTestSdk()
	{
		AddCamera();
		Root("TestSdk").AddComponent<TestSdk>();
	}
}
