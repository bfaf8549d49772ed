/*
 * Tutorial step for automatic digging. Enter locks interaction, digging and rotation, clears the
 * manager's block list and records the start time. After a 0.3 s guard, a touch or click shows the
 * finger at the centre, starts the hold animation and has mockInput hold a press at the screen
 * centre; 0.3 s after that the press wave appears. The step completes when
 * TutorialManager.CheckBlock reports the target block type. OnComplete undoes the mock input,
 * finger, wave, animation and input flags.
 */
using UnityEngine;

/// <summary>
/// 教育自动挖掘, 目标方块被隐藏, 需要玩家尝试主动移动
/// </summary>
public class TutorialAutoDigging : Tutorial {

	BlockType targetBlockType;
	UITutorialMessageEntry messageEntry;

	float startTime;
	bool isAnimationStart;
	bool isPressAnimationStart;
	float animationStartTime;

	public TutorialAutoDigging(string description, BlockType blockType) {
		this.description = description;
		this.targetBlockType = blockType;
	}

	public override bool CheckComplete() {
		// 避免按住终止键时直接触发按钮
		if (MonoInstance<TimeManager>.instance.time - startTime < 0.3f) {
			// Until 0.3 s have passed the step cannot finish. At exactly 0.3 s neither this nor
			// the next branch fires, so that call only reaches the later checks.
			return false;
		}
		// 播放完提示动画，开始播放按压动画
		if (!isAnimationStart && MonoInstance<TimeManager>.instance.time - startTime > 0.3f) {
			if (UnityEngine.Input.touchCount > 0 || UnityEngine.Input.GetMouseButtonDown(0)) {
				MonoInstance<TutorialManager>.instance.imgFinger.active = true;
				MonoInstance<TutorialManager>.instance.imgFinger.transform.localPosition = Vector3.zero;
				MonoInstance<TutorialManager>.instance.PlayAnimation("fingerHoldPress");
				isAnimationStart = true;
				animationStartTime = MonoInstance<TimeManager>.instance.time;
				// The simulated press stays at the screen centre, using integer halves (1920x1080
				// gives 960, 540), until OnComplete cancels it.
				MonoInstance<TutorialManager>.instance.mockInput.SetStayPosition(new Vector2(Screen.width / 2, Screen.height / 2));
			}
		}
		// 播放完hold动画后开始播放按压动画
		if (isAnimationStart && !isPressAnimationStart) {
			if (MonoInstance<TimeManager>.instance.time - animationStartTime > 0.3f) {
				MonoInstance<TutorialManager>.instance.objPressWave.transform.localPosition = new Vector3(-6, -3, 0);
				MonoInstance<TutorialManager>.instance.objPressWave.SetActiveRecursively(true);
				isPressAnimationStart = true;
			}
		}

		return MonoInstance<TutorialManager>.instance.CheckBlock(targetBlockType);
	}

	public override void Enter() {
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;

		// Resetting both flags here means re-entering the step replays the hold and press
		// animations.
		isAnimationStart = false;
		isPressAnimationStart = false;
		messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
		MonoInstance<TutorialManager>.instance.ClearBlockList();
		
		startTime = MonoInstance<TimeManager>.instance.time;
	}

	public override void OnComplete() {
		messageEntry.ShowOver();
		MonoInstance<TutorialManager>.instance.mockInput.CancelInput();
		MonoInstance<TutorialManager>.instance.imgFinger.active = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;
		MonoInstance<TutorialManager>.instance.fullDropProbability = false;
		MonoInstance<TutorialManager>.instance.StopAnimation();
		MonoInstance<TutorialManager>.instance.objPressWave.SetActiveRecursively(false);
	}
}
