/// <summary>
/// The player's food level, saturation and exhaustion.
/// </summary>
public class HungerController
{
	public int foodLevel;
	public float saturationLevel;
	public float exhaustionLevel;

	public void OnRecovery(int foodLevelValue, float saturationValue)
	{
		throw new System.NotImplementedException();
	}

	public void Reset(int foodLevel, float saturationLevel, float exhaustionLevel)
	{
		this.foodLevel = foodLevel;
		this.saturationLevel = saturationLevel;
		this.exhaustionLevel = exhaustionLevel;
	}
}
