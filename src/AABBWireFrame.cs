using UnityEngine;

/// <summary>
/// The wire box drawn around the block or entity the player aims at.
/// </summary>
public class AABBWireFrame : MonoInstance<AABBWireFrame>
{
	/// <summary>
	/// The box model, a unit cube scaled to the aimed box.
	/// </summary>
	public Transform frame;

	void Start()
	{
		Hide();
	}

	public void Show()
	{
		this.frame.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.frame.gameObject.SetActive(false);
	}

	public void SetByAABB(AABB aabb)
	{
		this.frame.position = aabb.center;
		this.frame.localScale = new Vector3(aabb.maxX - aabb.minX, aabb.maxY - aabb.minY, aabb.maxZ - aabb.minZ);
	}
}
