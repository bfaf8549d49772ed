using UnityEngine;

/// <summary>
/// On-screen indicators; the compass shows while a compass is held (hidden in the scene until
/// then), its needle pointing north (+z) from the way the camera looks.
/// </summary>
public class IndicatorManager : MonoInstance<IndicatorManager>
{
	public GameObject objCompass;
	public Transform compassNeedle;

	/// <summary>
	/// The needle's angle in degrees, clockwise from straight up.
	/// </summary>
	public float needleAngle;

	void Update()
	{
		if (!objCompass.activeSelf)
		{
			return;
		}
		needleAngle = Mathf.Repeat(-MonoInstance<World>.instance.player.trCamera.eulerAngles.y, 360f);
		compassNeedle.localEulerAngles = new Vector3(0f, 0f, -needleAngle);
	}

	public void ShowCompass()
	{
		NGUITools.SetActive(objCompass, true);
	}

	public void HideCompass()
	{
		NGUITools.SetActive(objCompass, false);
	}
}
