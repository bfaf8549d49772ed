/*
 * Plays the button sound only while GlobalData.soundSwitch is on, and lets callers enable or
 * disable the AudioSource.
 */
using UnityEngine;

public class ButtonSoundController : MonoInstance<ButtonSoundController> {

	public AudioSource buttonAudio;

	// Use this for initialization
	void Start () {
		buttonAudio.enabled = GlobalData.soundSwitch;
	}
	
	public void Play () {

		if(GlobalData.soundSwitch){
			buttonAudio.Play();
		}
	}

	public void SetEnable(bool enable){
		buttonAudio.enabled = enable;
	}
}
