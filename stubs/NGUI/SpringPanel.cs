// Stand-in for the NGUI UI library: SpringPanel, which springs a panel to a position, keeping its clip region in place.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	// Called once the panel has arrived.
	public OnFinished onFinished;

	// Starts (or retargets) the spring on go's panel.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		UIScrollView scrollView = go.GetComponent<UIScrollView>();
		if(scrollView != null)
		{
			scrollView.SaveStartPosition();
		}
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if(sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = before + (target - before) * SpringFactor(strength, RealTime.deltaTime);
		bool arrived = (after - target).sqrMagnitude < 0.01f;
		if(arrived)
		{
			after = target;
		}
		t.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if(panel != null)
		{
			Vector3 moved = after - before;
			panel.clipOffset = new Vector2(panel.clipOffset.x - moved.x, panel.clipOffset.y - moved.y);
		}

		if(arrived)
		{
			enabled = false;
			if(onFinished != null)
			{
				onFinished();
			}
		}
	}

	// NGUI's frame-rate independent spring: the part of the way covered in deltaTime.
	private static float SpringFactor(float strength, float deltaTime)
	{
		if(deltaTime > 1f)
		{
			deltaTime = 1f;
		}
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float step = 0.001f * strength;
		float covered = 0f;
		for(int i = 0; i < ms; i++)
		{
			covered = Mathf.Lerp(covered, 1f, step);
		}
		return covered;
	}
}
