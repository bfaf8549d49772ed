/// <summary>
/// Fires at a fixed interval: IsReady adds the passed time and answers true once per interval.
/// </summary>
public class Regulator
{
	private float interval;
	private float passedTime;

	public Regulator(float interval)
	{
		this.interval = interval;
	}

	public void Reset()
	{
		passedTime = 0f;
	}

	public bool IsReady(float deltaTime)
	{
		passedTime += deltaTime;
		if (passedTime >= interval)
		{
			passedTime -= interval;
			return true;
		}
		return false;
	}
}
