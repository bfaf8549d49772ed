using UnityEngine;

// The scene table: each builder makes the scene's root objects with their components and sets the
// inspector values the jobs need; the engine stand-in fills the remaining references as a scene
// file would.
public static partial class Scenes
{
	public const string Loading = "Loading";
	public const string Main = "main";
	public const string TestSdk = "TestSdk";

	public static void Register()
	{
		EngineHost.RegisterScene(Loading, BuildLoading);
		EngineHost.RegisterScene(Main, BuildMain);
		EngineHost.RegisterScene(TestSdk, BuildTestSdk);
		RegisterGame();
	}

	public static GameObject Root(string name)
	{
		return new GameObject(name);
	}

	public static void AddCamera()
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
	public static T Child<T>(GameObject parent, string name, bool active) where T : Component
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

	static void BuildTestSdk()
	{
		AddCamera();
		Root("TestSdk").AddComponent<TestSdk>();
	}
}
