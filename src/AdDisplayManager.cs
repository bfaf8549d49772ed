using UnityEngine;

/// <summary>
/// Shows the platform's full-screen ads in the game scene.
/// </summary>
public class AdDisplayManager : MonoBehaviour
{
	public void ShowFullScreenAd(bool force)
	{
		throw new System.NotImplementedException();
	}
}
