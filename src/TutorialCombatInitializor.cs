/*
 * Sets up the combat tutorial. It hides the package, converter, shop, chest and portal panels, and
 * it disables rotating, moving, interacting and digging. It then builds an ordered list of steps
 * in three stages: taking wood planks and sticks from a chest, crafting a wooden sword at a craft
 * table, and meeting an enemy until the player loses health and selects the sword to attack. The
 * finished list replaces TutorialManager's tutorialList, and the order of the Add calls is the
 * order of the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialCombatInitializor : ITutorialInitializor
{
	public TutorialCombatInitializor() { }

	#region 方法
	public void Initialize()
	{
		// 隐藏所有界面
		MonoInstance<GameSceneController>.instance.uiPackage.Hide();
		MonoInstance<GameSceneController>.instance.uiConverter.Hide();
		MonoInstance<GameSceneController>.instance.uiShop.Hide();
		MonoInstance<GameSceneController>.instance.uiChest.Hide();
		MonoInstance<GameSceneController>.instance.uiPortal.Hide();
		// The playing panel is hidden like the others and then its GameObject is reactivated, so
		// the pause button is the only part of it switched back on here; later steps such as
		// TutorialLoseHealth show other parts, like health, when they need them.
		MonoInstance<GameSceneController>.instance.uiPlaying.Hide();
		MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active = true;
		MonoInstance<GameSceneController>.instance.uiPlaying.btPause.gameObject.active = true;
		MonoInstance<GameSceneController>.instance.uiPlaying.InitialItemPackage();		
		// 禁用操控
		MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
		MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = false;

		List<Tutorial> tutorialList = new List<Tutorial>();

		#region 宝箱教程
		// Each stage highlights a block, asks the player to move to the point one unit above it (y
		// 34.5 over y 33.5), then highlights the neighbouring block one unit lower in z before the
		// container is opened.
		tutorialList.Add(new TutorialShowTarget(new Vector3(75.5f, 33.5f, 65.5f)));
		tutorialList.Add(new TutorialMoveToTarget(new Vector3(75.5f, 34.5f, 65.5f)));
		tutorialList.Add(new TutorialShowTarget(new Vector3(75.5f, 33.5f, 64.5f)));
		tutorialList.Add(new TutorialOpenChest(GlobalStringManager.dict["tutorial_open_chest"]));
		tutorialList.Add(new TutorialSelectItemInChest(GlobalStringManager.dict["tutorial_chest_select_woodplank"], Block.woodPlank.blockID)); 
		tutorialList.Add(new TutorialSwapItemToPackage(GlobalStringManager.dict["tutorial_chest_swap_woodplank"], Block.woodPlank.blockID, 4));
		tutorialList.Add(new TutorialSelectItemInChest(GlobalStringManager.dict["tutorial_chest_select_woodstick"], Item.woodStick.id));
		tutorialList.Add(new TutorialSwapItemToPackage(GlobalStringManager.dict["tutorial_chest_swap_woodstick"], Item.woodStick.id, 2));
		tutorialList.Add(new TutorialCloseChest());
		#endregion 宝箱教程

		#region 合成武器
		tutorialList.Add(new TutorialShowTarget(new Vector3(70.5f, 33.5f, 65.5f)));
		tutorialList.Add(new TutorialMoveToTarget(new Vector3(70.5f, 34.5f, 65.5f)));
		tutorialList.Add(new TutorialShowTarget(new Vector3(70.5f, 33.5f, 64.5f)));
		tutorialList.Add(new TutorialOpenCraftTable(GlobalStringManager.dict["tutorial_open_crafttable"]));
		tutorialList.Add(new TutorialSelectCraft(GlobalStringManager.dict["tutorial_craft_select_woodsword"], Item.woodSword.id));
		// TutorialCraft finishes once the item package holds at least 1 wooden sword.
		tutorialList.Add(new TutorialCraft(GlobalStringManager.dict["tutorial_craft_woodsworld"], Item.woodSword.id, 1));
		tutorialList.Add(new TutorialClosePackage(GlobalStringManager.dict["tutorial_close_package"], UIMessage.MessageSize.Small));
		#endregion 合成武器

		#region 战斗教程
		// Unlike the two earlier stages, the show and move points here are the same position. The
		// enemy then appears at the x and z of the second highlighted block, half a unit lower.
		tutorialList.Add(new TutorialShowTarget(new Vector3(58.5f, 33.5f, 70.5f)));
		tutorialList.Add(new TutorialMoveToTarget(new Vector3(58.5f, 33.5f, 70.5f)));
		tutorialList.Add(new TutorialShowTarget(new Vector3(54.5f, 33.5f, 70.5f)));
		tutorialList.Add(new TutorialShowEnemy(new Vector3(54.5f, 33f, 70.5f)));
		tutorialList.Add(new TutorialShowHealth());
		// TutorialGetAttacked resumes the enemy and ends on the first damage. TutorialLoseHealth
		// then puts a wooden sword in slot 0, so the select step that follows finds it.
		tutorialList.Add(new TutorialGetAttacked());
		tutorialList.Add(new TutorialLoseHealth());
		tutorialList.Add(new TutorialSelectItem(GlobalStringManager.dict["tutorial_select_woodsword"], Item.woodSword.id));
		tutorialList.Add(new TutorialAttack());
		#endregion

		// The whole list is replaced, not appended to.
		MonoInstance<TutorialManager>.instance.tutorialList = tutorialList;
	}
	
	/// <summary>
	/// 退出时清除相关参数
	/// </summary>
	public void OnQuit()
	{
	}
	#endregion 方法
}
