// Stand-in for the NGUI UI library: UITweener, the base of the tweens; animates over duration seconds of real time.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public Style style = Style.Once;
	public float duration = 1f;
	// Run when a single play reaches its end.
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float mFactor;
	// Signed: negative while playing in reverse.
	private float mDirection = 1f;

	private float amountPerDelta
	{
		get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; }
	}

	// Plays toward "to" from where the tween is now.
	public void PlayForward()
	{
		mDirection = 1f;
		enabled = true;
	}

	// Goes back to the start of the current direction and shows that value.
	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	void Update()
	{
		mFactor += amountPerDelta * RealTime.deltaTime;
		if(style == Style.Loop)
		{
			if(mFactor > 1f)
			{
				mFactor -= Mathf.Floor(mFactor);
			}
		}
		else if(style == Style.PingPong)
		{
			if(mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if(mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		// A single play ends exactly on its end value and switches the tween off.
		if(style == Style.Once && (duration <= 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(mFactor, false);
		}
	}
}
