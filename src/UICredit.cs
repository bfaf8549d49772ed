/*
 * Credits screen that calls Platform.FlurrySetting and replays its scale-in tween from the
 * beginning each time it is shown.
 */
using UnityEngine;

public class UICredit : NewUIBase {

	public TweenScale scaleTweener;
	
	public override void Show () {
		Platform.FlurrySetting(6);
		base.Show();
		scaleTweener.ResetToBeginning();
		scaleTweener.PlayForward();
	}
}
