using UnityEngine;

/// <summary>
/// On-screen indicators; the compass shows while a compass is held.
/// </summary>
public class IndicatorManager : MonoInstance<IndicatorManager>
{
	public void ShowCompass()
	{
		throw new System.NotImplementedException();
	}

	public void HideCompass()
	{
		throw new System.NotImplementedException();
	}
}
