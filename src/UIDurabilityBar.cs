using UnityEngine;

/// <summary>
/// The durability bar of a tool or armour slot.
/// </summary>
public class UIDurabilityBar : MonoBehaviour
{
	public UISprite imgBar;

	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>
	/// 0 to 1.
	/// </summary>
	public void SetDurability(float ratio)
	{
		imgBar.fillAmount = Mathf.Clamp01(ratio);
	}
}
