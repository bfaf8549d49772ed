/// <summary>
/// 喂食
/// </summary>
public class TutorialFeed : Tutorial
{
	#region 字段
	/// <summary>
	/// 信息显示对象
	/// </summary>
	private UITutorialMessageEntry messageEntry;
	#endregion 字段

	#region 方法
	public TutorialFeed(string description)
	{
		this.description = description;
	}

	/// <summary>
	/// 检查是否完成
	/// </summary>
	/// <returns></returns>
	public override bool CheckComplete()
	{
		// Completion is read from the manager's IsFeeded flag, which this step itself never sets.
		return MonoInstance<TutorialManager>.instance.IsFeeded;
	}

	public override void Enter()
	{
		messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
		MonoInstance<GameSceneController>.instance.uiPlaying.HideShortPackage();
		MonoInstance<World>.instance.handHolder.CancelDropItem();
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
		// Interaction is on and digging is off, unlike the eating step, which enables both.
		MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;
	}

	public override void OnComplete()
	{
		// Only interaction needs resetting here, because digging was never turned on.
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
		messageEntry.ShowOver();
	}
	#endregion 方法
}
