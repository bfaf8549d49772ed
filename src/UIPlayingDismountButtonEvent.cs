/*
 * Toggles riding with one button: a click dismounts the player while riding and otherwise summons
 * the tamed entity.
 */
using UnityEngine;

public class UIPlayingDismountButtonEvent : MonoBehaviour {
	void ButtonClick(GameObject go){
		if (MonoInstance<World>.instance.player.isRiding) {
			MonoInstance<World>.instance.player.Dismount();
		} else {
			MonoInstance<World>.instance.tamedEntityManager.Summon();
		}
	}

	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ButtonClick;
	}
}
