using UnityEngine;

/// <summary>
/// The day and night cycle of the world.
/// </summary>
public class DayNightCycleController : MonoInstance<DayNightCycleController>
{
	public bool IsAtNight()
	{
		throw new System.NotImplementedException();
	}
}
