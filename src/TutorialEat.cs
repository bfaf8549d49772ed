/*
 * An eating step. Enter shows a centred message, hides the short package, cancels any item drop in
 * hand, enables interacting and digging, and sets forbidFurnance. The step completes when the
 * manager's IsEated is true. OnComplete turns interaction and digging off and closes the message,
 * but leaves forbidFurnance set.
 */
using UnityEngine;

/// <summary>
/// 吃食物
/// </summary>
public class TutorialEat : Tutorial
{
	#region 字段

	/// <summary>
	/// 信息显示对象
	/// </summary>
	private UITutorialMessageEntry messageEntry;
	#endregion 字段

	#region 方法
	public TutorialEat(string description, int foodID)
	{
		this.description = description;
	}

	public override bool CheckComplete()
	{
		return MonoInstance<TutorialManager>.instance.IsEated;
	}

	public override void Enter()
	{
		messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
		MonoInstance<GameSceneController>.instance.uiPlaying.HideShortPackage();
		MonoInstance<World>.instance.handHolder.CancelDropItem();
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
		MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = true;
		MonoInstance<TutorialManager>.instance.forbidFurnance = true;
	}

	public override void OnComplete()
	{
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;
		messageEntry.ShowOver();
	}
	#endregion 方法
}
