using UnityEngine;

/// <summary>
/// Shows the platform's full-screen ads in the game scene: unless forced, at most one every
/// adInterval seconds of real time.
/// </summary>
public class AdDisplayManager : MonoBehaviour
{
	public float adInterval = 60f;

	private float lastAdTime = float.MinValue;

	public void ShowFullScreenAd(bool force)
	{
		if (force || Time.realtimeSinceStartup - lastAdTime >= adInterval)
		{
			lastAdTime = Time.realtimeSinceStartup;
			Platform.ShowFullScreen();
		}
	}
}
