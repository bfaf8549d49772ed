using UnityEngine;

/// <summary>
/// The player's food level, saturation and exhaustion. Actions add exhaustion; each 4 points of it
/// use a point of saturation, or of food when none is left. A full stomach heals, an empty one hurts.
/// </summary>
public class HungerController
{
	public const int MAX_FOOD_LEVEL = 20;
	private const float EXHAUSTION_PER_POINT = 4f;
	private const float TICK_TIME = 4f;

	public int foodLevel;
	public float saturationLevel;
	public float exhaustionLevel;
	private float tickTime;

	/// <summary>
	/// Eating: the food level rises by foodLevelValue, the saturation by the food's share, never
	/// above the food level.
	/// </summary>
	public void OnRecovery(int foodLevelValue, float saturationValue)
	{
		foodLevel = Mathf.Min(foodLevel + foodLevelValue, MAX_FOOD_LEVEL);
		saturationLevel = Mathf.Min(saturationLevel + foodLevelValue * saturationValue * 2f, foodLevel);
	}

	public void AddExhaustion(float exhaustion)
	{
		exhaustionLevel += exhaustion;
		while (exhaustionLevel >= EXHAUSTION_PER_POINT)
		{
			exhaustionLevel -= EXHAUSTION_PER_POINT;
			if (saturationLevel > 0f)
			{
				saturationLevel = Mathf.Max(saturationLevel - 1f, 0f);
			}
			else if (foodLevel > 0)
			{
				foodLevel--;
			}
		}
	}

	/// <summary>
	/// Every few seconds: heals one point when nearly full (and tires), hurts one when starving.
	/// </summary>
	public void Update(EntityPlayer player)
	{
		tickTime += Time.deltaTime;
		if (tickTime < TICK_TIME)
		{
			return;
		}
		tickTime = 0f;
		if (foodLevel >= MAX_FOOD_LEVEL - 2 && !player.IsFullHealth)
		{
			player.health = Mathf.Min(player.health + 1f, player.maxHealth);
			AddExhaustion(3f);
		}
		else if (foodLevel <= 0 && player.health > 1f)
		{
			player.OnDamage(DamageType.Hunger, 1f);
		}
	}

	public void Reset(int foodLevel, float saturationLevel, float exhaustionLevel)
	{
		this.foodLevel = foodLevel;
		this.saturationLevel = saturationLevel;
		this.exhaustionLevel = exhaustionLevel;
	}
}
