using UnityEngine;
using BehaviorTree;

/// <summary>
/// Dark monsters caught in daylight look for shade: a nearby column with a block over head height,
/// else a random way, running for up to SEARCH_TIME seconds before looking again.
/// </summary>
public class AnimalBehavior_EscapeForSunLight : BevNodeTerminal
{
	private const int SEARCH_RADIUS = 8;
	private const float SEARCH_TIME = 3.0f;
	private const float RUN_SPEED_RATIO = 1.5f;

	protected Vector3 direction;
	protected float timeFlag;

	public AnimalBehavior_EscapeForSunLight(BevNode parentNode) : base(parentNode)
	{
	}

	protected override bool _DoEvaluate(object input)
	{
		EntityLiving entity = ((BevInputData)input).entity;
		return entity.isDarkMonster && !MonoInstance<DayNightCycleController>.instance.IsAtNight() && IsInSunLight(entity.pos);
	}

	protected override void _DoEnter(object input)
	{
		BevInputData inputData = (BevInputData)input;
		direction = FindShade(inputData.entity.pos);
		timeFlag = 0.0f;
		inputData.entity.animationController.PlayAnimRun();
	}

	protected override BevRunningStatus _DoExecute(object input, object output)
	{
		BevInputData inputData = (BevInputData)input;
		EntityLiving entity = inputData.entity;
		entity.velocity.x = direction.x * entity.moveSpeed * RUN_SPEED_RATIO;
		entity.velocity.z = direction.z * entity.moveSpeed * RUN_SPEED_RATIO;
		entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), inputData.deltaTime * entity.rotateSpeed);
		timeFlag += inputData.deltaTime;
		if(timeFlag > SEARCH_TIME)
		{
			return BevRunningStatus.k_BRS_Finish;
		}
		return BevRunningStatus.k_BRS_Executing;
	}

	protected override void _DoExit(object input, BevRunningStatus exitID)
	{
		BevInputData inputData = (BevInputData)input;
		inputData.entity.velocity.x = 0.0f;
		inputData.entity.velocity.z = 0.0f;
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
