// Stand-in for the NGUI UI library: TweenAlpha, which tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = GetComponent<UIRect>();
		if(rect != null)
		{
			rect.alpha = from * (1f - factor) + to * factor;
		}
	}
}
