using UnityEngine;

/// <summary>
/// Pause button: the game time stops and the pause screen lists the missions; the mission hint on
/// the button goes.
/// </summary>
public class UIPlayingPauseButtonEvent : MonoBehaviour {
	void ButtonClick(GameObject go){
		NGUITools.SetActive(MonoInstance<GameSceneController>.instance.uiPlaying.objMissionHint, false);
		MonoInstance<TimeManager>.instance.Stop();
		MonoInstance<GameSceneController>.instance.uiPause.Show();
	}

	// Use this for initialization
	void Start () {
		GetComponent<UIEventListener>().onClick = ButtonClick;
	}
}
