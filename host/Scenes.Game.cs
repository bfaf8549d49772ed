using UnityEngine;

// The "interlude" scene and the game scene.
public static partial class Scenes
{
	static void RegisterGame()
	{
	}
}
