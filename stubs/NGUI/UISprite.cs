// Stand-in for the NGUI UI library: UISprite, a widget showing one sprite of an atlas by name.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = "";

	[SerializeField]
	private float mFillAmount = 1f;

	// Filled sprites show this part of themselves, 0..1.
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
