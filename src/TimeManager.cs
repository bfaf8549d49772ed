using UnityEngine;

/// <summary>
/// Scene clock. time is game time, which stands still while the game is stopped (Stop sets the
/// time scale to 0); lastTime is time at the previous frame; realtime and sceneTime keep running
/// and serve messages and hints shown during a stop.
/// </summary>
public class TimeManager : MonoInstance<TimeManager>
{
	public float time;
	public float lastTime;
	public float realtime;
	public float sceneTime;

	private float sceneStartRealtime;

	void Awake()
	{
		base.Awake();
		sceneStartRealtime = Time.realtimeSinceStartup;
		realtime = sceneStartRealtime;
	}

	void Update()
	{
		lastTime = time;
		time += Time.deltaTime;
		realtime = Time.realtimeSinceStartup;
		sceneTime = realtime - sceneStartRealtime;
	}

	public void Resume()
	{
		Time.timeScale = 1.0f;
	}

	public void Stop()
	{
		Time.timeScale = 0.0f;
	}
}
