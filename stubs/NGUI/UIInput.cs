// Stand-in for the NGUI UI library: UIInput, a text field. The host types by setting value and calling Submit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	// Shows the value, or defaultText while the value is empty.
	public UILabel label;
	public string defaultText = "";
	// Run when value changes.
	public List<EventDelegate> onChange = new List<EventDelegate>();
	// Run when the text is submitted (Enter / Done).
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField]
	private string mValue = "";
	[SerializeField]
	private bool mIsEnabled = true;

	public string value
	{
		get { return mValue; }
		set
		{
			if(value == null)
			{
				value = "";
			}
			if(mValue != value)
			{
				mValue = value;
				UpdateLabel();
				EventDelegate.Execute(onChange);
			}
		}
	}

	// A disabled field cannot be typed into; the host checks this before typing.
	public bool isEnabled
	{
		get { return mIsEnabled && enabled; }
		set { mIsEnabled = value; }
	}

	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}

	void Start()
	{
		UpdateLabel();
	}

	private void UpdateLabel()
	{
		if(label != null)
		{
			label.text = string.IsNullOrEmpty(mValue) ? defaultText : mValue;
		}
	}
}
