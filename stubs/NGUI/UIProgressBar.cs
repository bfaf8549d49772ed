// Stand-in for the NGUI UI library: UIProgressBar, a 0..1 value (scroll bars and sliders derive from it).
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	// Called when a drag of the bar ends.
	public OnDragFinished onDragFinished;

	[SerializeField]
	private float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
