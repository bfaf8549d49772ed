/*
 * Scales a Transform between minScale and maxScale at zoomSpeed per second: In grows from min to
 * max, and Out shrinks from max to min. Reset places the scale at the starting end, and Update
 * steps it and reports completion.
 */
using UnityEngine;

[System.Serializable]
public class UIAnimationZoom : IUIAnimation {

	public enum ZoomDirection {
		In,
		Out
	}
	
	public Transform target;
	public Vector3 minScale;
	public Vector3 maxScale;
	public Vector3 zoomSpeed;
	public ZoomDirection direction;
	
	public void Reset() {
		if(direction == ZoomDirection.In) {
			target.localScale = minScale;
		} else if(direction == ZoomDirection.Out) {
			target.localScale = maxScale;
		}
	}
	
	/// <summary>
	/// Returns true and clamps to the end scale once the comparison says the limit is reached.
	/// Otherwise it steps the scale by zoomSpeed times the frame time and returns false.
	/// </summary>
	public bool Update() {
		
		if(direction == ZoomDirection.In) {
			if(!target.localScale.LessThanIgnoreZ(maxScale)) {
				target.localScale = maxScale;
				return true;
			}
			target.localScale += zoomSpeed * RealTime.deltaTime;
			
		} else if(direction == ZoomDirection.Out) {
			if(!target.localScale.BiggerThanIgnoreZ(minScale)) {
				target.localScale = minScale;
				return true;
			}
			target.localScale -= zoomSpeed * RealTime.deltaTime;
		}
		
		return false;
	}
}
