/*
 * A message step that waits at least DURATION_TIME (1) on TimeManager's clock from Enter, then
 * completes on the first check that sees a touch or a left mouse press. OnComplete closes the
 * message.
 */
using UnityEngine;

/// <summary>
/// 等待喂食
/// </summary>
public class TutorialFeedWait : Tutorial
{
	#region 字段
	/// <summary>
	/// 该组件持续的时间
	/// </summary>
	private const float DURATION_TIME = 1f;

	/// <summary>
	/// 信息显示对象
	/// </summary>
	private UITutorialMessageEntry messageEntry;
	/// <summary>
	/// 该教程创建的时间
	/// </summary>
	private float startTime;
	#endregion 字段

	#region 方法
	public TutorialFeedWait(string description)
	{
		this.description = description;
	}

	public override bool CheckComplete()
	{
		// 教程加载时持续的时间
		if (MonoInstance<TimeManager>.instance.time - startTime < DURATION_TIME)
		{
			return false;
		}
		// touchCount counts any touch still held, while GetMouseButtonDown is true only in the
		// frame of the press. A mouse click during the first second is therefore lost, but a touch
		// held past it still counts.
		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
		{
			return true;
		}

		return false;
	}

	public override void Enter()
	{
		messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
		startTime = MonoInstance<TimeManager>.instance.time;
	}

	public override void OnComplete()
	{
		messageEntry.ShowOver();
	}
	#endregion 方法
}
