/*
 * Shows a one-line error that zooms in, stays for 1.2 seconds of TimeManager realtime, then zooms
 * out and deactivates itself. Show starts the zoom-in. Update drives the UIAnimationZoom: it
 * stamps the time when the zoom-in finishes and reverses the zoom once the hold has passed.
 */
using UnityEngine;

public class UIErrorMessage : MonoBehaviour
{
	private const float DURATION_TIME = 1.2f;
	
	public UILabel description;
	public UIAnimationZoom zoomAnimation;
	
	private float timeFlag;
	private bool zoomInFlag;
	private bool zoomOutFlag;
	
	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	public bool IsShowedUp(){
		return !zoomInFlag;
	}
	
	public bool IsValid(){
		// True while the object is inactive, which UIMessage reads as the entry being free to
		// reuse.
		return !gameObject.active;
	}
	
	
	public void Show(string message)
	{
		description.text = message;
		NGUITools.SetActive(gameObject, true);
		zoomInFlag = true;
		zoomOutFlag = false;
		zoomAnimation.direction = UIAnimationZoom.ZoomDirection.In;
		zoomAnimation.Reset();
	}		
	
	// Update is called once per frame
	void Update ()
	{
		if(zoomInFlag){
			if(zoomAnimation.Update()){
				zoomInFlag = false;
				timeFlag = MonoInstance<TimeManager>.instance.realtime;
			}
		}
		else{
			if(!zoomInFlag && !zoomOutFlag && (MonoInstance<TimeManager>.instance.realtime - timeFlag) > DURATION_TIME){
				zoomOutFlag = true;
				zoomAnimation.direction = UIAnimationZoom.ZoomDirection.Out;
				zoomAnimation.Reset();
			}
			
			if(zoomOutFlag && zoomAnimation.Update()){
				zoomOutFlag = false;
				Hide();
			}
		}
	}
}
