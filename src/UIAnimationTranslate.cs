/*
 * Moves a Transform's local position toward targetPosition by moveSpeed per second, one frame per
 * Update call, and snaps onto the target once it is no longer ahead. The direction enum only picks
 * which axis comparison decides "still ahead". moveSpeed must therefore point the same way for the
 * motion to end.
 */
using UnityEngine;

[System.Serializable]
public class UIAnimationTranslate : IUIAnimation {
	public enum TranslateDirection {
		West,
		North,
		East,
		South
	}
	
	public Transform target;
	public Vector3 targetPosition;
	public Vector3 moveSpeed;
	public TranslateDirection direction;
	
	public void AddTargetOffset(Vector3 offset) {
		targetPosition += offset;
	}
	
	public void Reset(Vector3 initPosition, Vector3 targetPosition) {
		target.localPosition = initPosition;
		this.targetPosition = targetPosition;
	}
	
	/// <summary>
	/// Returns false while moving and true on arrival. For example, West with x at 10, target x at
	/// 0 and moveSpeed.x of -50 moves 50 units per second until x is no longer above 0, then sets x
	/// to exactly 0.
	/// </summary>
	public bool Update() {
		bool targetAhead = false;
		switch(direction) {
			case TranslateDirection.West:
				targetAhead = (target.localPosition.x > targetPosition.x)?true:false;
			break;
			
			case TranslateDirection.North:
				targetAhead = (target.localPosition.y < targetPosition.y)?true:false;
			break;
			
			case TranslateDirection.East:
				targetAhead = (target.localPosition.x < targetPosition.x)?true:false;
			break;
			
			case TranslateDirection.South:
				targetAhead = (target.localPosition.y > targetPosition.y)?true:false;
			break;
		}
		
		if(targetAhead) {
			target.localPosition += moveSpeed * RealTime.deltaTime;
			return false;
		}
		
		target.localPosition = targetPosition;
		return true;
	}
}
