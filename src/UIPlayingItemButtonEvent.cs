/*
 * Item slot button on the playing screen. Pressing it selects slot index and records it in the
 * shared currentIndex, while releasing or dragging off cancels dropping an item.
 */
using UnityEngine;

public class UIPlayingItemButtonEvent : MonoBehaviour {
	public NewUIPlaying uiPlaying;
	public int index;

	public static int currentIndex;
	public static int ADNumbers2=0;
	
	void ButtonPress(GameObject go, bool isPressed){
		if (isPressed){
			uiPlaying.SetSelect(index, true);
			UIPlayingItemButtonEvent.currentIndex = index;
			// ADNumbers2 is static and shared by all slot buttons, so every fifth press on any
			// slot shows an ad and resets the counter to zero.
			UIPlayingItemButtonEvent.ADNumbers2++;
			if(UIPlayingItemButtonEvent.ADNumbers2 == 5){
				UIPlayingItemButtonEvent.ADNumbers2 = 0;
				RiseSdk.Instance.ShowAd("custom");
				HomeKey.handAd = true;
			}
		}
		else {
			MonoInstance<World>.instance.CancelDropItem();
		}
	}
	
	void DragOut(GameObject go1, GameObject go2){
		MonoInstance<World>.instance.CancelDropItem();
	}

	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onDragOut = DragOut;
		listener.onPress = ButtonPress;
	}
}
