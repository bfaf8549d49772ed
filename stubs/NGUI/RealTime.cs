// Stand-in for the NGUI UI library: RealTime, frame time that ignores Time.timeScale.
using UnityEngine;

public class RealTime
{
	public static float deltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}
