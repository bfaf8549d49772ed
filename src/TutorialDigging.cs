/*
 * A digging step. Enter enables interacting and digging but not rotating, sets
 * fullDropProbability, shows a top message, clears the manager's block list and starts the
 * finger's hold-press animation at the panel origin, recording the start time. CheckComplete shows
 * the press wave once, after more than 0.3 on TimeManager's clock, and finishes when the manager's
 * CheckBlock reports the target block type. OnComplete closes the message and reverses the flags,
 * the finger, the animation and the wave.
 */
using UnityEngine;

/// <summary>
/// 挖掘地块
/// </summary>
public class TutorialDigging : Tutorial
{
	#region 字段
	private float animationStartTime;
	private bool isPressAnimationStart;
	/// <summary>
	/// 需要挖掘的方块类型
	/// </summary>
	BlockType targetBlockType;
	/// <summary>
	/// 信息显示对象
	/// </summary>
	private UITutorialMessageEntry messageEntry;
	#endregion 字段

	#region 方法
	public TutorialDigging(string description, BlockType blockType)
	{
		this.description = description;
		this.targetBlockType = blockType;
	}

	/// <summary>
	/// 挖掘地块时调用
	/// </summary>
	/// <returns></returns>
	public override bool CheckComplete()
	{
		// The flag limits the wave activation to the first check after the delay has passed.
		if (!isPressAnimationStart && MonoInstance<TimeManager>.instance.time - animationStartTime > 0.3f)
		{
			MonoInstance<TutorialManager>.instance.objPressWave.transform.localPosition = new Vector3(-6f, -3f, 0f);
			MonoInstance<TutorialManager>.instance.objPressWave.SetActiveRecursively(true);
			isPressAnimationStart = true;
		}

		return MonoInstance<TutorialManager>.instance.CheckBlock(targetBlockType);
	}

	public override void Enter()
	{
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
		MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = true;
		MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;

		MonoInstance<TutorialManager>.instance.fullDropProbability = true;
		messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
		MonoInstance<TutorialManager>.instance.ClearBlockList();

		MonoInstance<TutorialManager>.instance.imgFinger.active = true;
		MonoInstance<TutorialManager>.instance.imgFinger.transform.localPosition = Vector3.zero;
		MonoInstance<TutorialManager>.instance.PlayAnimation("fingerHoldPress");

		// The 0.3 delay in CheckComplete is measured from this time.
		animationStartTime = MonoInstance<TimeManager>.instance.time;
	}

	public override void OnComplete()
	{
		messageEntry.ShowOver();
		MonoInstance<TutorialManager>.instance.imgFinger.active = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;
		MonoInstance<TutorialManager>.instance.fullDropProbability = false;

		MonoInstance<TutorialManager>.instance.StopAnimation();
		MonoInstance<TutorialManager>.instance.objPressWave.SetActiveRecursively(false);
	}
	#endregion 方法
}
