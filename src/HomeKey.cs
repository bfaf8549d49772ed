using UnityEngine;

/// <summary>
/// Android home-key and toast glue.
/// </summary>
public class HomeKey
{
	/// <summary>
	/// Set before an ad or a payment opens, so the pause it causes is known not to be the home key.
	/// </summary>
	public static bool handAd;

	/// <summary>
	/// A short on-screen message; here it is written to the log.
	/// </summary>
	public static void showToast(string message)
	{
		Debug.Log("Toast: " + message);
	}
}
