// Stand-in for the NGUI UI library: UIPanel, which groups widgets and clips them to a region.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField]
	private float mAlpha = 1f;

	// Clip region in the panel's local space: center x, y and size z (width), w (height).
	// A zero size means the whole screen.
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 0f, 0f);
	// Moves with scrolling: when the panel moves by d, clipOffset changes by -d so the region stays put.
	public Vector2 clipOffset = Vector2.zero;
	public Vector2 clipSoftness = new Vector2(4f, 4f);

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	// Corners of the clip region in world space: bottom-left, top-left, top-right, bottom-right.
	public Vector3[] worldCorners
	{
		get
		{
			float width = baseClipRegion.z > 0f ? baseClipRegion.z : Screen.width;
			float height = baseClipRegion.w > 0f ? baseClipRegion.w : Screen.height;
			float x0 = clipOffset.x + baseClipRegion.x - 0.5f * width;
			float y0 = clipOffset.y + baseClipRegion.y - 0.5f * height;
			float x1 = x0 + width;
			float y1 = y0 + height;
			Transform t = transform;
			return new Vector3[]
			{
				t.TransformPoint(new Vector3(x0, y0, 0f)),
				t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y0, 0f))
			};
		}
	}

	// Nothing is drawn, so there are no draw calls to rebuild.
	public void RebuildAllDrawCalls()
	{
	}
}
