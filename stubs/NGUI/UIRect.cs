// Stand-in for the NGUI UI library: UIRect, the base of widgets and panels with its four anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	// One side's anchor: relative (0 = left/bottom, 1 = right/top of the target) plus a pixel offset.
	[System.Serializable]
	public class AnchorPoint
	{
		public float relative;
		public int absolute;

		public AnchorPoint()
		{
		}

		public AnchorPoint(float relative)
		{
			this.relative = relative;
		}

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}

		// Scales the pixel offset, e.g. to stretch a layout made for another screen width.
		public void Resize(float factor)
		{
			absolute = Mathf.FloorToInt(absolute * factor + 0.5f);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	public GameObject cachedGameObject
	{
		get { return gameObject; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}
}
