using UnityEngine;

/// <summary>
/// The durability bar of a tool or armour slot.
/// </summary>
public class UIDurabilityBar : MonoBehaviour
{
	public void Show()
	{
		throw new System.NotImplementedException();
	}

	public void Hide()
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// 0 to 1.
	/// </summary>
	public void SetDurability(float ratio)
	{
		throw new System.NotImplementedException();
	}
}
