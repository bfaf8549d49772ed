// Stand-in for the NGUI UI library: UIWidget, a drawable rectangle (nothing is drawn; state is kept).
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	// Draw order within the panel; higher is drawn on top.
	public int depth;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
