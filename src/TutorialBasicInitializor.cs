/*
 * Sets up the basic tutorial. It hides the package, converter, shop, chest, portal and playing
 * panels, then reactivates the playing panel's GameObject and pause button and rebuilds its item
 * bar. It also turns off rotation, movement and interaction. It then hands TutorialManager a list
 * of steps: rotate the camera, move, walk to a marked spot, auto-dig and then manually dig wood at
 * two marked blocks, and collect wood. OnQuit does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialBasicInitializor : ITutorialInitializor {

	public TutorialBasicInitializor() {
	}

	#region 初始化过程

	public void Initialize() {
		MonoInstance<GameSceneController>.instance.uiPackage.Hide();
		MonoInstance<GameSceneController>.instance.uiConverter.Hide();
		MonoInstance<GameSceneController>.instance.uiShop.Hide();
		MonoInstance<GameSceneController>.instance.uiChest.Hide();
		MonoInstance<GameSceneController>.instance.uiPortal.Hide();
		MonoInstance<GameSceneController>.instance.uiPlaying.Hide();
		MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active = true;
		MonoInstance<GameSceneController>.instance.uiPlaying.btPause.gameObject.active = true;
		MonoInstance<GameSceneController>.instance.uiPlaying.InitialItemPackage();
		MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
		List<Tutorial> tutorialList = new List<Tutorial>();

		tutorialList.Add(new TutorialRotateCamera(120));
		tutorialList.Add(new TutorialMove(4f));

		tutorialList.Add(new TutorialShowTarget(new Vector3(70.5f, 34.5f, 62.5f)));
		tutorialList.Add(new TutorialMoveToTarget(new Vector3(70.5f, 34.5f, 62.5f)));
		// The auto-dig target is two blocks in x from the walk target, and the manual-dig target
		// is one block below the auto-dig one.
		tutorialList.Add(new TutorialShowTarget(new Vector3(68.5f, 34.5f, 62.5f)));
		tutorialList.Add(new TutorialAutoDigging(GlobalStringManager.dict["tutorial_auto_digging_wood"], BlockType.Wood));
		tutorialList.Add(new TutorialShowTarget(new Vector3(68.5f, 33.5f, 62.5f)));
		tutorialList.Add(new TutorialDigging(GlobalStringManager.dict["tutorial_digging_wood"], BlockType.Wood));
		// Completes once the package holds 2 wood.
		tutorialList.Add(new TutorialCollect(GlobalStringManager.dict["tutorial_collect_wood"], Block.wood.blockID, 2));

		MonoInstance<TutorialManager>.instance.tutorialList = tutorialList;
	}

	#endregion

	#region 清理过程

	public void OnQuit() {

	}

	#endregion
}
