using UnityEngine;

/// <summary>
/// A tab button of the package window.
/// </summary>
public class TabButtonEntry : MonoBehaviour
{
	public void SetSelected()
	{
		throw new System.NotImplementedException();
	}

	public void SetUnselected()
	{
		throw new System.NotImplementedException();
	}

	public void SetLevelLimited(bool isLimited)
	{
		throw new System.NotImplementedException();
	}
}
