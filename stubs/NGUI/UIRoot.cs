// Stand-in for the NGUI UI library: UIRoot, which scales the UI so the screen is manualHeight virtual pixels high.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	// One virtual pixel is 2 / manualHeight world units (for an orthographic UI camera of size 1).
	void Awake()
	{
		UpdateScale();
	}

	void Update()
	{
		UpdateScale();
	}

	private void UpdateScale()
	{
		if(manualHeight > 0)
		{
			float size = 2f / manualHeight;
			transform.localScale = new Vector3(size, size, size);
		}
	}
}
