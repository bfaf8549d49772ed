/// <summary>
/// 被攻击
/// </summary>
public class TutorialGetAttacked : Tutorial
{
	#region 方法
	public TutorialGetAttacked()
	{

	}

	public override bool CheckComplete()
	{
		// Any damage ends the step. If the player is already below full health on entry, it
		// completes at the first check.
		return !MonoInstance<World>.instance.player.IsFullHealth;
	}

	public override void Enter()
	{
		MonoInstance<TutorialManager>.instance.entityEnemy.ResumeAction();
	}

	/// <summary>
	/// 完成该教程时调用
	/// </summary>
	public override void OnComplete()
	{
		// The enemy is halted once the first hit lands.
		MonoInstance<TutorialManager>.instance.entityEnemy.StopAllAction(false);
	}
	#endregion 方法
}
