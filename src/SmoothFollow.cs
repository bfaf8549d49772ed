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
}
