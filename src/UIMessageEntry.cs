/*
 * Shows one pop-up text message that zooms in, holds for about two seconds of real time, zooms out
 * and then deactivates itself. Show sets the text and restarts both animations, and Update steps
 * through zoom-in, hold and zoom-out each frame. RiseUp adds an upward slide on top of this, run
 * in the same Update. An entry counts as free for reuse while its game object is inactive.
 */
using UnityEngine;

public class UIMessageEntry : MonoBehaviour {
	public UILabel description;
	public UIAnimationZoom zoomAnimation;
	public UIAnimationTranslate translateAnimation;
	
	private const float DURATION_TIME = 2f;

	private float timeFlag;
	private bool zoomInFlag;
	private bool zoomOutFlag;
	private bool moveFlag;
	private bool showHint;
	
	public void Hide(){
		NGUITools.SetActive(gameObject, false);
		if (showHint){
			// A hint is requested only when the shown message asked for one, and it is placed at
			// this entry's position.
			MonoInstance<GameSceneController>.instance.uiMessage.ShowMessageHint(transform.localPosition);
		}
	}
	
	public bool IsShowedUp(){
		return !zoomInFlag;
	}
	
	public bool IsValid(){
		// True while the entry is inactive, meaning it is not showing a message.
		return !gameObject.active;
	}
	
	public void RiseUp(float offset){
		moveFlag = true;
		translateAnimation.AddTargetOffset(new Vector3(0, offset, 0));
	}
	
	public void Show(MessageUnion message){
		description.text = message.message;
		showHint = message.showHint;
		NGUITools.SetActive(gameObject, true);
		zoomInFlag = true;
		zoomOutFlag = false;
		zoomAnimation.direction = UIAnimationZoom.ZoomDirection.In;
		zoomAnimation.Reset();
		translateAnimation.Reset(Vector3.zero, Vector3.zero);
	}
	
	void Update(){
		if (moveFlag && translateAnimation.Update()){
			moveFlag = false;
		}
		if (zoomInFlag){
			if (zoomAnimation.Update()){
				zoomInFlag = false;
				// Marks the start of the hold. The zoom-out begins once more than DURATION_TIME (2
				// s) of real time has passed since this point.
				timeFlag = MonoInstance<TimeManager>.instance.realtime;
			}
		}
		else {
			if (!zoomInFlag && !zoomOutFlag && 
				MonoInstance<TimeManager>.instance.realtime - timeFlag > DURATION_TIME){
				zoomOutFlag = true;
				zoomAnimation.direction = UIAnimationZoom.ZoomDirection.Out;
				zoomAnimation.Reset();
			}
			if (zoomOutFlag && zoomAnimation.Update()){
				zoomOutFlag = false;
				Hide();
			}
		}
	}
}
