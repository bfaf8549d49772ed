using UnityEngine;

/// <summary>
/// The day and night cycle of the world: a day lasts dayLength seconds of game time, and its
/// second half is the night.
/// </summary>
public class DayNightCycleController : MonoInstance<DayNightCycleController>
{
	public float dayLength = 600f;

	public bool IsAtNight()
	{
		return MonoInstance<TimeManager>.instance.time % dayLength >= dayLength / 2;
	}
}
