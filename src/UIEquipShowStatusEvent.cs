/*
 * Clicking this sprite opens the player status, and dragging across it spins target about its
 * vertical axis, scaled by speed. Dragging does nothing when mapSizeLevel is 0.
 */
using UnityEngine;

public class UIEquipShowStatusEvent : MonoBehaviour {

	public NewUITabEquip uiTabEquip;
	
	public Transform target;
	public float speed;
	
	// Use this for initialization
	void Start () {
		GetComponent<UIEventListener>().onClick = SpriteClick;
	}
	
	void OnDrag(Vector2 delta) {
		
		if(GlobalData.mapSizeLevel == 0) {
			return;
		}
		
		// Clearing the click notification keeps the end of a drag from also counting as a click.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		if(target != null)
		{
			// For example, delta.x of 10 with speed 2 turns the target by -10 degrees about y.
			target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
		}
	}
	
	private void SpriteClick(GameObject go) {
		uiTabEquip.ShowPlayerStatus();
	}
}
