// Stand-in for the NGUI UI library: UIScrollView, a panel whose content is moved by dragging.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted
	}

	public delegate void OnDragFinished();

	public Movement movement = Movement.Horizontal;
	// How far the content keeps gliding after a drag, as a multiple of the momentum.
	public float momentumAmount = 35f;
	// Optional bars; set by the host when the scene has them.
	[System.NonSerialized]
	public UIProgressBar horizontalScrollBar;
	[System.NonSerialized]
	public UIProgressBar verticalScrollBar;
	// Called when a drag of the content ends.
	public OnDragFinished onDragFinished;

	private Vector3 mMomentum = Vector3.zero;
	private bool mStartSaved;
	private Vector3 mStartPosition;
	private Vector2 mStartClipOffset;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public Vector3 currentMomentum
	{
		get { return mMomentum; }
		set { mMomentum = value; }
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
	}

	void Start()
	{
		SaveStartPosition();
	}

	// The content as laid out in the scene counts as the top-left (start) position.
	internal void SaveStartPosition()
	{
		if(!mStartSaved)
		{
			mStartSaved = true;
			mStartPosition = transform.localPosition;
			UIPanel p = panel;
			mStartClipOffset = p != null ? p.clipOffset : Vector2.zero;
		}
	}

	// Scrolls back to the start and stops any gliding or spring.
	public void ResetPosition()
	{
		SaveStartPosition();
		mMomentum = Vector3.zero;
		SpringPanel spring = GetComponent<SpringPanel>();
		if(spring != null)
		{
			spring.enabled = false;
		}
		transform.localPosition = mStartPosition;
		UIPanel p = panel;
		if(p != null)
		{
			p.clipOffset = mStartClipOffset;
		}
	}
}
