/*
 * Rate prompt that marks itself as shown in GlobalData and PlayerPrefs each time it opens; ToRate
 * starts the SDK's rate flow and then hides.
 */
using UnityEngine;

public class UIRate:NewUIBase{

	public void HandleRateEvent(){
		Hide();
	}

	public void ToRate(){
		RiseSdk.Instance.Rate();
		Hide();
	}

	public override void Show ()
	{
		base.Show ();
		GlobalData.isRateShown = true;
		PlayerPrefs.SetInt("Rate", 1);
	}
}
