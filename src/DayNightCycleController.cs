using UnityEngine;

/// <summary>
/// The day and night cycle of the world: a day lasts dayLength seconds of game time, and its
/// second half is the night. The sky, fog and ambient light follow the time of day.
/// </summary>
public class DayNightCycleController : MonoInstance<DayNightCycleController>
{
	public float dayLength = 600f;

	public Color daySkyColor = new Color(0.5f, 0.75f, 1f, 1f);
	public Color nightSkyColor = new Color(0.02f, 0.03f, 0.08f, 1f);
	public Color dayAmbientLight = new Color(1f, 1f, 1f, 1f);
	public Color nightAmbientLight = new Color(0.25f, 0.25f, 0.35f, 1f);

	/// <summary>
	/// 1 by day, 0 at night, with a dusk and a dawn of a tenth of the day between them.
	/// </summary>
	public float brightness = 1f;

	public bool IsAtNight()
	{
		return MonoInstance<TimeManager>.instance.time % dayLength >= dayLength / 2;
	}

	void Update()
	{
		float t = MonoInstance<TimeManager>.instance.time % dayLength / dayLength;
		// Dusk runs over the last tenth of the day half and dawn over the last tenth of the night.
		if (t < 0.4f)
		{
			brightness = 1f;
		}
		else if (t < 0.5f)
		{
			brightness = (0.5f - t) * 10f;
		}
		else if (t < 0.9f)
		{
			brightness = 0f;
		}
		else
		{
			brightness = (t - 0.9f) * 10f;
		}
		Color sky = Color.Lerp(nightSkyColor, daySkyColor, brightness);
		RenderSettings.fogColor = sky;
		RenderSettings.ambientLight = Color.Lerp(nightAmbientLight, dayAmbientLight, brightness);
		if (Camera.main != null)
		{
			Camera.main.backgroundColor = sky;
		}
	}
}
