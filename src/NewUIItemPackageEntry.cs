using UnityEngine;

/// <summary>
/// One item slot in a package grid: icon button, count and durability bar.
/// </summary>
public class NewUIItemPackageEntry : MonoBehaviour
{
	/// <summary>
	/// How far SetDepthUp lifts the slot's widgets; ResetDepth takes it back, so calls are paired.
	/// </summary>
	private const int DEPTH_UP = 21;

	public UISprite imgBt;
	public UISprite imgBack;
	public UILabel txtNum;
	public UIDurabilityBar durabilityBar;

	public string normalSpriteName;
	public string selectedSpriteName;

	/// <summary>
	/// Shows the item in the slot: icon and count.
	/// </summary>
	public void Show()
	{
		NGUITools.SetActive(imgBt.gameObject, true);
		imgBt.alpha = 1f;
		NGUITools.SetActive(txtNum.gameObject, true);
	}

	/// <summary>
	/// Empties the slot; its frame stays, and its button still takes taps (an empty slot can be
	/// picked as the place to move an item to).
	/// </summary>
	public void Hide()
	{
		imgBt.alpha = 0f;
		NGUITools.SetActive(txtNum.gameObject, false);
		if (durabilityBar != null)
		{
			durabilityBar.Hide();
		}
	}

	public void ShowAll()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public void HideAll()
	{
		NGUITools.SetActive(gameObject, false);
	}

	public void SetSelected()
	{
		imgBack.spriteName = selectedSpriteName;
	}

	public void SetUnselected()
	{
		imgBack.spriteName = normalSpriteName;
	}

	/// <summary>
	/// Lifts the slot above the tutorial mask.
	/// </summary>
	public void SetDepthUp()
	{
		imgBack.depth += DEPTH_UP;
		imgBt.depth += DEPTH_UP;
		txtNum.depth += DEPTH_UP;
	}

	public void ResetDepth()
	{
		imgBack.depth -= DEPTH_UP;
		imgBt.depth -= DEPTH_UP;
		txtNum.depth -= DEPTH_UP;
	}
}
