/*
 * Declares a name label, a two-second duration and a time mark, and every method body is empty.
 */
using UnityEngine;

public class UIItemName : MonoBehaviour
{
	private const float SHOW_TIME_DURATION = 2f;
	
	public UILabel itemName;

	private float timeFlag;

	public void Hide()
	{
	}

	public void SetName(string name)
	{
	}

	void Update ()
	{
	}
}
