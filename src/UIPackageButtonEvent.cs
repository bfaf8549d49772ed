/*
 * Opens the item package view on the playing screen when this object is clicked.
 */
using UnityEngine;

public class UIPackageButtonEvent : MonoBehaviour {
	public NewUIPlaying uiPlaying;
	
	void ButtonClick(GameObject gameObject){
		uiPlaying.ShowUIPackage();
	}

	// Use this for initialization
	void Start () {
		UIEventListener listener = GetComponent<UIEventListener>();
		listener.onClick = ButtonClick;
	}
}
