using UnityEngine;

/// <summary>
/// One item slot in a package grid: icon button, count and durability bar.
/// </summary>
public class NewUIItemPackageEntry : MonoBehaviour
{
	public UISprite imgBt;
	public UISprite imgBack;
	public UILabel txtNum;
	public UIDurabilityBar durabilityBar;

	public void Show()
	{
		throw new System.NotImplementedException();
	}

	public void Hide()
	{
		throw new System.NotImplementedException();
	}

	public void ShowAll()
	{
		throw new System.NotImplementedException();
	}

	public void HideAll()
	{
		throw new System.NotImplementedException();
	}

	public void SetSelected()
	{
		throw new System.NotImplementedException();
	}

	public void SetUnselected()
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Lifts the slot above the tutorial mask.
	/// </summary>
	public void SetDepthUp()
	{
		throw new System.NotImplementedException();
	}

	public void ResetDepth()
	{
		throw new System.NotImplementedException();
	}
}
