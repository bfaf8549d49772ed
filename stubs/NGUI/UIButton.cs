// Stand-in for the NGUI UI library: UIButton, which runs onClick on a click and tints its widget by state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField]
	private Color mDefaultColor = Color.white;
	[SerializeField]
	private bool mDefaultColorSet;
	[SerializeField]
	private bool mIsEnabled = true;

	// The widget's own color unless set.
	public Color defaultColor
	{
		get
		{
			if(!mDefaultColorSet)
			{
				UIWidget widget = GetComponent<UIWidget>();
				return widget != null ? widget.color : mDefaultColor;
			}
			return mDefaultColor;
		}
		set
		{
			mDefaultColor = value;
			mDefaultColorSet = true;
		}
	}

	// A disabled button gets no events at all (NGUI turns its collider off) and shows disabledColor.
	public bool isEnabled
	{
		get
		{
			if(!enabled || !mIsEnabled)
			{
				return false;
			}
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if(!mDefaultColorSet)
			{
				defaultColor = defaultColor;
			}
			mIsEnabled = value;
			Collider col = GetComponent<Collider>();
			if(col != null)
			{
				col.enabled = value;
			}
			UpdateColor(value, false);
		}
	}

	// isEnabled = false stands for NGUI's disabled collider: no events reach the object.
	internal bool blocksEvents
	{
		get { return !mIsEnabled; }
	}

	// Gives the widget the color of the enabled or disabled state (there is no fade: nothing is drawn).
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if(widget != null)
		{
			widget.color = shouldBeEnabled ? defaultColor : disabledColor;
		}
	}

	void OnClick()
	{
		if(isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
