/*
 * Wires a click on this object to the mount tab, stepping its selection back for Prev and forward
 * for any other arrow type.
 */
using UnityEngine;

public class UIMountArrowButtonEvent : MonoBehaviour {
	public enum ArrowType{
		Prev,
		Succ,
	}
	
	public NewUITabMount uiMount;
	
	public ArrowType type;
	
	void ButtonClick(GameObject go){
		if (type == ArrowType.Prev){
			uiMount.SetSelectPrev();
		}
		else {
			uiMount.SetSelectNext();
		}
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ButtonClick;
	}
}
