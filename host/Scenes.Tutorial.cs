using UnityEngine;

// The tutorial map's loader, and the tutorial panel of the game scene: masks, finger, circle,
// arrows, their animation clips, the forbid plane, the quit menu and the skip button.
public static partial class Scenes
{
	// The loader that keeps the tutorial map's region files across scenes (the chunks 2 to 5 of
	// the map, read from the streaming assets' Tutorial1/Region/).
	static void TutorialMap()
	{
		LoadWWWFile loader = Root("LoadWWWFile").AddComponent<LoadWWWFile>();
		loader.region_name = new string[16];
		for (int i = 0; i < 16; i++)
		{
			loader.region_name[i] = ChunkProvider.GetChunkName(2 + i / 4, 2 + i % 4);
		}
	}

	static void Tutorial(TutorialManager tutorial, GameObject ui, GameSceneController game)
	{
		GameObject panel = Child<UIPanel>(ui, "tutorialPanel", true).gameObject;
		tutorial.trTutorialPanel = panel.transform;
		tutorial.objBlackMask = Child<UISprite>(panel, "objBlackMask", false).gameObject;
		tutorial.objCutoutMask = Child<UISprite>(panel, "objCutoutMask", false).gameObject;
		tutorial.trCutoutMask = tutorial.objCutoutMask.transform;
		tutorial.imgFinger = Child<UISprite>(panel, "imgFinger", false).gameObject;
		tutorial.imgCircle = Child<UISprite>(panel, "imgCircle", false).gameObject;
		tutorial.imgArrow = Child<UISprite>(panel, "imgArrow", false).gameObject;
		tutorial.objPressWave = Child<UISprite>(panel, "objPressWave", false).gameObject;
		tutorial.indicateLight = Child<UISprite>(panel, "indicateLight", false).gameObject;
		tutorial.objIndicateArrow = Child<UISprite>(panel, "objIndicateArrow", false).gameObject;
		tutorial.trIndicateArrow = tutorial.objIndicateArrow.transform;
		tutorial.arrowUp = Child<UISprite>(panel, "arrowUp", false);
		tutorial.arrowRight = Child<UISprite>(panel, "arrowRight", false);
		tutorial.tutorialAnimation = panel.AddComponent<Animation>();
		foreach (string clip in new string[] { "fingerPress", "fingerHoldPress", "tutorialSwipe" })
		{
			tutorial.tutorialAnimation.AddClip(new AnimationClip(clip), clip);
		}
		// The see-through plane that marks where the player may not go yet.
		tutorial.forbidPlanePrefab = EngineHost.CreatePrefab("ForbidPlane");
		tutorial.forbidPlanePrefab.AddComponent<MeshRenderer>();

		// The menu after the last step (or a skip): stay, go on to the next tutorial or quit.
		tutorial.quitMenu = Child<UIPanel>(ui, "quitMenu", false).gameObject;
		WiredButton(tutorial.quitMenu, "btContinue", "CONTINUE", tutorial, "Continue");
		WiredButton(tutorial.quitMenu, "btNext", "NEXT", tutorial, "EnterNext");
		WiredButton(tutorial.quitMenu, "btQuit", "QUIT", tutorial, "RecordTutorialQuit").onClick.Add(new EventDelegate(game, "BackToTitle"));
		// The skip button is the pause screen's btSkip: it opens the same menu.
		UIButton skip = tutorial.btSkip.AddComponent<UIButton>();
		tutorial.btSkip.AddComponent<UILabel>().text = "SKIP";
		tutorial.btSkip.AddComponent<TweenScale>();
		skip.onClick.Add(new EventDelegate(tutorial, "QuitTutorial"));
	}
}
