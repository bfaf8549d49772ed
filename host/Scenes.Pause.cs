using UnityEngine;

// The HUD's pause button with its mission hint, the hint dots that fly to it, and the pause screen
// with its quest list (an entry prefab) and its close button.
public static partial class Scenes
{
	static UIPause Pause(GameObject ui, GameSceneController game, TimeManager time, TutorialManager tutorial)
	{
		GameObject btPause = Child<UISprite>(game.uiPlaying.gameObject, "btPause", true).gameObject;
		btPause.transform.localPosition = new Vector3(580, 320, 0);
		btPause.AddComponent<UIEventListener>();
		btPause.AddComponent<UIPlayingPauseButtonEvent>();
		game.uiPlaying.btPause = btPause;
		game.uiPlaying.objMissionHint = Child<UISprite>(btPause, "objMissionHint", false).gameObject;
		game.uiMessage.hintDestination = btPause.transform;
		game.uiMessage.hintDotList = new UIHintDot[3];
		for (int i = 0; i < game.uiMessage.hintDotList.Length; i++)
		{
			UIHintDot dot = Child<UIHintDot>(game.uiMessage.gameObject, "hintDot" + i, true);
			dot.sprite = dot.gameObject.AddComponent<UISprite>();
			dot.sprite.spriteName = "hintDot";
			dot.sprite.enabled = false;
			dot.startScale = new Vector3(0.3f, 0.3f, 1);
			game.uiMessage.hintDotList[i] = dot;
		}

		UIPause pause = Child<UIPause>(ui, "uiPause", false);
		pause.uiPanel = pause.gameObject.AddComponent<UIPanel>();
		pause.itemPosOffset = new Vector2(0, -100);
		pause.prefabItem = QuestEntryPrefab();
		// The tutorial's skip button, hidden while the pause screen is up.
		pause.btSkip = new GameObject("btSkip");
		pause.btSkip.transform.parent = tutorial.transform;
		tutorial.btSkip = pause.btSkip;
		UIButton close = Child<UIButton>(pause.gameObject, "btClose", true);
		close.onClick.Add(new EventDelegate(pause, "Hide"));
		close.onClick.Add(new EventDelegate(time, "Resume"));
		return pause;
	}

	// A quest: its texts, the bonus icon and the confirm button that claims it.
	static GameObject QuestEntryPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("UIQuestEntry");
		UIQuestEntry entry = prefab.AddComponent<UIQuestEntry>();
		// The pause screen sets itself when it makes the entry.
		EngineHost.LeaveEmpty(entry, "uiPause");
		GameObject confirm = Child<UISprite>(prefab, "btComfirm", true).gameObject;
		confirm.AddComponent<UIButton>();
		confirm.AddComponent<UIEventListener>();
		confirm.AddComponent<UIQuestCheckButtonEvent>();
		return prefab;
	}
}
