using UnityEngine;

/// <summary>
/// Third-person camera follow at a distance (raduis) and a height set by the camera controllers.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float raduis = 10.0f;
	public float height = 5.0f;

	public void SetHeight(float height)
	{
		this.height = height;
	}

	/// <summary>
	/// Stays raduis behind the target and height above it, looking at it.
	/// </summary>
	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		transform.position = target.position - target.forward * raduis + Vector3.up * height;
		transform.LookAt(target.position + Vector3.up * 1.5f);
	}
}
