using UnityEngine;
using BehaviorTree;

/// <summary>
/// Runs away from the player after being hit, while its hatred lasts; it moves as Wander does.
/// </summary>
public class AnimalBehavior_Escape : AnimalBehavior_Wander
{
	// Each round runs 1 to 2 s at twice the walking speed, up to 40 degrees off the straight line
	// away from the player.
	private const float MAX_TURN = 40.0f;

	public AnimalBehavior_Escape(BevNode parentNode) : base(parentNode, new Vector2(1.0f, 2.0f))
	{
		speedRatio = 2.0f;
	}

	protected override bool _DoEvaluate(object input)
	{
		BevInputData inputData = (BevInputData)input;
		return inputData.entity.hatred > 0 && inputData.entityPlayer != null;
	}

	protected override void _DoEnter(object input)
	{
		BevInputData inputData = (BevInputData)input;
		direction = Quaternion.Euler(0.0f, Random.Range(-MAX_TURN, MAX_TURN), 0.0f) * AnimalBehavior_Panic.AwayFrom(inputData.entity, inputData.entityPlayer);
		wanderTime = Random.Range(wanderTimeRange.x, wanderTimeRange.y);
		timeFlag = 0.0f;
		inputData.entity.animationController.PlayAnimRun();
	}
}
