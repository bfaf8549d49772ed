using UnityEngine;

// The pause screen's home button: the world is saved and the player goes back to the title.
public static partial class Scenes
{
	static void HomeButton(GameSceneController game)
	{
		UIButton home = Child<UIButton>(game.uiPause.gameObject, "btHome", true);
		home.onClick.Add(new EventDelegate(game, "BackToTitle"));
	}
}
