using UnityEngine;

/// <summary>
/// The wire box drawn around the block or entity the player aims at.
/// </summary>
public class AABBWireFrame : MonoInstance<AABBWireFrame>
{
	public void Show()
	{
		throw new System.NotImplementedException();
	}

	public void Hide()
	{
		throw new System.NotImplementedException();
	}

	public void SetByAABB(AABB aabb)
	{
		throw new System.NotImplementedException();
	}
}
