using UnityEngine;
using BehaviorTree;

/// <summary>
/// Dark monsters caught in daylight look for shade: a nearby column with a block over head height,
/// else a random way, running for up to SEARCH_TIME seconds before looking again. It runs as Escape
/// does. Away from the player (IsAwayFromPlayer) the monster goes back to the pool instead.
/// </summary>
public class AnimalBehavior_EscapeForSunLight : AnimalBehavior_Escape
{
	private const int SEARCH_RADIUS = 8;
	private const float SEARCH_TIME = 3.0f;

	public AnimalBehavior_EscapeForSunLight(BevNode parentNode) : base(parentNode)
	{
		speedRatio = 1.5f;
	}

	protected override bool _DoEvaluate(object input)
	{
		EntityLiving entity = ((BevInputData)input).entity;
		return entity.isDarkMonster && !MonoInstance<DayNightCycleController>.instance.IsAtNight() && (IsInSunLight(entity.pos) || entity.IsAwayFromPlayer());
	}

	protected override void _DoEnter(object input)
	{
		BevInputData inputData = (BevInputData)input;
		direction = FindShade(inputData.entity.pos);
		wanderTime = SEARCH_TIME;
		timeFlag = 0.0f;
		inputData.entity.animationController.PlayAnimRun();
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		// Out of the player's reach a dark monster is gone by day.
		EntityLiving entity = ((BevInputData)input).entity;
		if(entity.IsAwayFromPlayer())
		{
			entity.Recycle(true);
		}
		return base._DoExecute(input, output);
	}

	/// <summary>
	/// True when no block stands above the feet in the column (the height map is the top block).
	/// </summary>
	public static bool IsInSunLight(Vector3 position)
	{
		Vector3i worldPos = ToWorld(position);
		return MonoInstance<World>.instance.map.GetHeight(worldPos.x, worldPos.z) < worldPos.y;
	}

	// The nearest of the columns around, along eight directions, with a roof above head height.
	private static Vector3 FindShade(Vector3 position)
	{
		Vector3i worldPos = ToWorld(position);
		Map map = MonoInstance<World>.instance.map;
		for(int distance = 1; distance <= SEARCH_RADIUS; distance++)
		{
			for(int angle = 0; angle < 360; angle += 45)
			{
				Vector3 step = Quaternion.Euler(0.0f, angle, 0.0f) * Vector3.forward;
				int x = worldPos.x + Mathf.RoundToInt(step.x * distance);
				int z = worldPos.z + Mathf.RoundToInt(step.z * distance);
				if(map.GetHeight(x, z) > worldPos.y + 1)
				{
					return step;
				}
			}
		}
		return Quaternion.Euler(0.0f, Random.Range(0.0f, 360.0f), 0.0f) * Vector3.forward;
	}

	private static Vector3i ToWorld(Vector3 position)
	{
		Vector3i worldPos = new Vector3i(Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), Mathf.FloorToInt(position.z));
		worldPos.x += MonoInstance<World>.instance.centerAxis.x;
		worldPos.z += MonoInstance<World>.instance.centerAxis.z;
		return worldPos;
	}
}
