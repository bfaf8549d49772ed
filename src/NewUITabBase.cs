using UnityEngine;

/// <summary>
/// Base of the package window tabs. A tab that does not override them builds no items and is
/// never level-locked.
/// </summary>
public class NewUITabBase : MonoBehaviour
{
	public UIPanel uiPanel;

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

	public virtual void InstanceItems()
	{
	}

	public virtual bool IsLevelLimited()
	{
		return false;
	}

	public virtual string GetErrorMessage()
	{
		return string.Empty;
	}
}
