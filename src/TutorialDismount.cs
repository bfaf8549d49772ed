/*
 * A dismount step. Enter shows a centred message, shows the mount button, enables the button mask,
 * raises the summon, dismount and mount-button sprites by 21 depth units, enables interaction and
 * refreshes the panel. CheckComplete keeps a press finger over the mount button and finishes once
 * entityToBeTamed is no longer riding. OnComplete undoes each of those changes by the same
 * amounts.
 */
using UnityEngine;

/// <summary>
/// 下马
/// </summary>
public class TutorialDismount : Tutorial
{
	#region 字段
	/// <summary>
	/// 上马按钮
	/// </summary>
	private UISprite imgBtMount;
	/// <summary>
	/// 信息显示对象
	/// </summary>
	private UITutorialMessageEntry messageEntry;
	#endregion 字段

	#region 方法
	public TutorialDismount(string description)
	{
		this.description = description;
	}

	/// <summary>
	/// 检查是否完成
	/// </summary>
	/// <returns>不再骑乘就表示完成</returns>
	public override bool CheckComplete()
	{
		if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
		{
			// imgBtMount is set in Enter, so Enter must run before the first check.
			MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(imgBtMount.transform.position));
		}

		// If the entity is already not riding at the first check, the step finishes at once.
		return !MonoInstance<TutorialManager>.instance.entityToBeTamed.isRiding;
	}

	/// <summary>
	/// 进入该教程时调用
	/// </summary>
	public override void Enter()
	{
		messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
		MonoInstance<GameSceneController>.instance.uiPlaying.ShowMountButton();
		MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;

		// The sprite is cached so that OnComplete lowers the same sprite it raised.
		imgBtMount = MonoInstance<GameSceneController>.instance.uiPlaying.objBtMount.GetComponent<UISprite>();
		MonoInstance<GameSceneController>.instance.uiPlaying.imgSummon.depth += 21;
		MonoInstance<GameSceneController>.instance.uiPlaying.imgDismount.depth += 21;
		imgBtMount.depth += 21;

		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshPanel();
	}

	/// <summary>
	/// 完成该教程时调用
	/// </summary>
	public override void OnComplete()
	{
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
		messageEntry.ShowOver();
		MonoInstance<TutorialManager>.instance.HidePressFinger();
		MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
		MonoInstance<GameSceneController>.instance.uiPlaying.imgSummon.depth -= 21;
		MonoInstance<GameSceneController>.instance.uiPlaying.imgDismount.depth -= 21;
		imgBtMount.depth -= 21;
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshPanel();
	
	}
	#endregion 方法
}
