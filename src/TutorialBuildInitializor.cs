/*
 * Sets up the building tutorial with the same UI and input lockdown as the basic one, then lists
 * its steps. The player rotates and moves, walks to a spot, is shown the wall and its holes, picks
 * a block in the package and then in the item bar, and fills a set of target cells. The player
 * then walks to an enemy, is shown health, selects the wood sword and attacks. After assigning the
 * list, it fills the plane z = 64 with AirWall blocks and places three forbid planes along it,
 * handing them to TutorialManager. OnQuit does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialBuildInitializor : ITutorialInitializor {

	public TutorialBuildInitializor() {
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
		tutorialList.Add(new TutorialMove(3f));

		tutorialList.Add(new TutorialShowTarget(new Vector3(60.5f, 34.5f, 47.5f)));	
		tutorialList.Add(new TutorialMoveToTarget(new Vector3(60.5f, 34.5f, 47.5f)));
		tutorialList.Add(new TutorialShowTarget(new Vector3(64.5f, 34.5f, 48.5f)));	// 快门码头上界第一格墙，玩家需要建造
		tutorialList.Add(new TutorialShowHoles());
		tutorialList.Add(new TutorialOpenPackage(GlobalStringManager.dict["tutorial_mount_open_package"]));
		// The same item id is used in both the package selection and the bar selection.
		tutorialList.Add(new TutorialSelectItemInPackage(GlobalStringManager.dict["tutorial_select_stone"], Block.New_Wood_23.blockID));
		tutorialList.Add(new TutorialClosePackage(GlobalStringManager.dict["tutorial_close_package"], UIMessage.MessageSize.Small));
		tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_select_stone"], Block.New_Wood_23.blockID));
		// 29 target cells in order, each one block from the previous. They run x 73 to 68 along z
		// 53, then z 52 and 51 at x 68, up to y 35, across z 50 to 49, and back down to y 33. They
		// continue along z 48 to 45, then x 69 to 77 along z 45, and end at z 46 to 47 at x 77.
		List<Vector3i> targetList = new List<Vector3i>();
		targetList.Add(new Vector3i(73, 33, 53));
		targetList.Add(new Vector3i(72, 33, 53));
		targetList.Add(new Vector3i(71, 33, 53));
		targetList.Add(new Vector3i(70, 33, 53));
		targetList.Add(new Vector3i(69, 33, 53));
		targetList.Add(new Vector3i(68, 33, 53));
		targetList.Add(new Vector3i(68, 33, 52));
		targetList.Add(new Vector3i(68, 33, 51));
		targetList.Add(new Vector3i(68, 34, 51));
		targetList.Add(new Vector3i(68, 35, 51));
		targetList.Add(new Vector3i(68, 35, 50));
		targetList.Add(new Vector3i(68, 35, 49));
		targetList.Add(new Vector3i(68, 34, 49));
		targetList.Add(new Vector3i(68, 33, 49));
		targetList.Add(new Vector3i(68, 33, 48));
		targetList.Add(new Vector3i(68, 33, 47));
		targetList.Add(new Vector3i(68, 33, 46));
		targetList.Add(new Vector3i(68, 33, 45));
		targetList.Add(new Vector3i(69, 33, 45));
		targetList.Add(new Vector3i(70, 33, 45));
		targetList.Add(new Vector3i(71, 33, 45));
		targetList.Add(new Vector3i(72, 33, 45));
		targetList.Add(new Vector3i(73, 33, 45));
		targetList.Add(new Vector3i(74, 33, 45));
		targetList.Add(new Vector3i(75, 33, 45));
		targetList.Add(new Vector3i(76, 33, 45));
		targetList.Add(new Vector3i(77, 33, 45));
		targetList.Add(new Vector3i(77, 33, 46));
		targetList.Add(new Vector3i(77, 33, 47));
		tutorialList.Add(new TutorialCompleteBuilding(targetList));

		// to enemy
		tutorialList.Add(new TutorialShowTarget(new Vector3(58.5f, 33.5f, 70.5f)));
		tutorialList.Add(new TutorialMoveToTarget(new Vector3(58.5f, 33.5f, 70.5f)));
		tutorialList.Add(new TutorialShowTarget(new Vector3(54.5f, 33.5f, 70.5f)));
		tutorialList.Add(new TutorialShowEnemy(new Vector3(54.5f, 33, 70.5f)));
		tutorialList.Add(new TutorialShowHealth());
		tutorialList.Add(new TutorialGetAttacked());
		tutorialList.Add(new TutorialLoseHealth());
		tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_select_woodsword"], Item.woodSword.id));
		tutorialList.Add(new TutorialAttack());

		MonoInstance<TutorialManager>.instance.tutorialList = tutorialList;
		// Fills x 46 to 91 and y 33 to 120 at z 64 with AirWall, 46 x 88 = 4048 cells in a wall
		// one block thick.
		for (int x = 46; x <= 91; x++) {
			for (int y = 33; y <= 120; y++) {
				MonoInstance<World>.instance.map.SetBlockType(x, y, 64, BlockType.AirWall);
			}
		}

		List<GameObject> planeList = new List<GameObject>();
		for (int i = 0; i < 3; i++) {
			// Three planes at x 54, 63.5 and 73, y 36, on the same z = 64 as the wall; the new
			// list replaces any earlier forbidPlaneList.
			planeList.Add(Object.Instantiate(MonoInstance<TutorialManager>.instance.forbidPlanePrefab, new Vector3(54 + i * 9.5f, 36f, 64), Quaternion.identity) as GameObject);
		}
		MonoInstance<TutorialManager>.instance.forbidPlaneList = planeList;
	}

	#endregion

	#region 清理过程

	public void OnQuit() {

	}

	#endregion
}
