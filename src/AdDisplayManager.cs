using UnityEngine;

/// <summary>
/// Shows the platform's full-screen ads in the game scene.
/// </summary>
public class AdDisplayManager : MonoBehaviour
{
	/// <summary>
	/// Shows a full-screen ad when the platform has one ready; a player who bought the ad-free
	/// offer sees one only when it is forced.
	/// </summary>
	public void ShowFullScreenAd(bool force)
	{
		if ((GlobalData.isAdFree && !force) || !Platform.IsFullScreenReady())
		{
			return;
		}
		HomeKey.handAd = true;
		Platform.ShowFullScreen();
	}
}
