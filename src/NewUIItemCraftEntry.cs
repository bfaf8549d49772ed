using UnityEngine;

/// <summary>
/// One recipe button in the crafting and converter lists.
/// </summary>
public class NewUIItemCraftEntry : MonoBehaviour
{
	/// <summary>
	/// Lifts the entry above the tutorial mask.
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
