using UnityEngine;

/// <summary>
/// Shows the platform's full-screen ads in the game scene.
/// </summary>
public class AdDisplayManager : MonoBehaviour
{
	private const string PLACEMENT = "pause";

	/// <summary>
	/// Shows a full-screen ad when the SDK has one ready; a player who bought the ad-free offer
	/// sees one only when it is forced.
	/// </summary>
	public void ShowFullScreenAd(bool force)
	{
		if ((GlobalData.isAdFree && !force) || !RiseSdk.Instance.HasInterstitial(PLACEMENT))
		{
			return;
		}
		HomeKey.handAd = true;
		RiseSdk.Instance.ShowAd(PLACEMENT);
	}
}
