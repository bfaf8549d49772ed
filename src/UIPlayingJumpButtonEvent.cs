/*
 * Maps touch events on this button to the input handler. Press and release report the down state,
 * a click reports button up, dragging back over counts as pressed, and dragging out or ending a
 * drag cancels.
 */
using UnityEngine;

public class UIPlayingJumpButtonEvent : MonoBehaviour {
	public InputHandler inputHandler;
	
	void ButtonClick(GameObject go){
		inputHandler.OnBtUp();
	}
	
	void ButtonPress(GameObject go, bool isPressed){
		inputHandler.OnBtDown(isPressed);
	}
	
	void DragOut(GameObject go1, GameObject go2){
		inputHandler.OnBtCancel();
	}
	
	void DragOver(GameObject go1, GameObject go2){
		inputHandler.OnBtDown(true);
	}
	
	void DragEnd(GameObject go){
		inputHandler.OnBtCancel();
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onDragOver = DragOver;
		listener.onDragOut = DragOut;
		listener.onDragEnd = DragEnd;
		listener.onClick = ButtonClick;
		listener.onPress = ButtonPress;
	}
}
