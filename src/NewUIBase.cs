using UnityEngine;

/// <summary>
/// Base of the menu panels: a panel is shown and hidden by switching its GameObject on and off.
/// </summary>
public class NewUIBase : MonoBehaviour
{
	public virtual void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public virtual void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
