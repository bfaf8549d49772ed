using UnityEngine;

/// <summary>
/// 收到伤害
/// </summary>
public class TutorialLoseHealth : Tutorial
{
	#region 字段
	/// <summary>
	/// 该组件持续的时间
	/// </summary>
	private const float DURATION_TIME = 1f;
	/// <summary>
	/// 该教程创建的时间
	/// </summary>
	private float startTime;
	/// <summary>
	/// 信息显示实体
	/// </summary>
	private UITutorialMessageEntry messageEntry;
	#endregion 字段

	#region 方法
	public TutorialLoseHealth()
	{
		this.description = GlobalStringManager.dict["tutorial_lose_health"];
	}

	/// <summary>
	/// Waits 1 second so the touch that caused the hit does not skip the message at once.
	/// </summary>
	public override bool CheckComplete()
	{
		// 教程加载时持续的时间
		if (MonoInstance<TimeManager>.instance.time - startTime < DURATION_TIME)
		{
			return false;
		}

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

		//让health和对应背景板更突出
		MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
		// Raised by 24, while the other steps use 21, so the health widgets draw above the button
		// mask. OnComplete lowers them by the same amount.
		MonoInstance<GameSceneController>.instance.uiPlaying.imgHealth.depth += 24;
		MonoInstance<GameSceneController>.instance.uiPlaying.imgHealthBack.depth += 24;
		MonoInstance<GameSceneController>.instance.uiPlaying.imgHealthContainer.depth += 24;
		//设置界面中health信息位于最上层
		MonoInstance<GameSceneController>.instance.uiPlaying.ShowHealth();
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshPanel();
	}

	/// <summary>
	/// 完成该教程时调用
	/// </summary>
	public override void OnComplete()
	{
		messageEntry.ShowOver();

		//让health和对应背景板的depth退回去
		MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
		MonoInstance<GameSceneController>.instance.uiPlaying.imgHealth.depth -= 24;
		MonoInstance<GameSceneController>.instance.uiPlaying.imgHealthBack.depth -= 24;
		MonoInstance<GameSceneController>.instance.uiPlaying.imgHealthContainer.depth -= 24;

		// Slot 0 is emptied, a wooden sword is added, and then slot 0 shows the package's first
		// sword. This puts a sword where the next select step expects it, whatever the chest and
		// craft steps left behind.
		MonoInstance<World>.instance.itemPackage.itemEntrys[0] = ItemPackageEntry.emptyPackageEntry;
		MonoInstance<World>.instance.itemPackage.AddItem(Item.woodSword.id, 1, -1);
		MonoInstance<World>.instance.itemPackage.SwitchItem(0, MonoInstance<World>.instance.itemPackage.AddItemIndex(Item.woodSword.id));
	}
	#endregion 方法
}
