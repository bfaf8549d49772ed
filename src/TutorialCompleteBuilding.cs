/*
 * A building step that places hint-stone blocks at a list of hole positions and waits until every
 * hole is filled with New_Wood_23. holesCompleteList holds one flag per hole, at the same index as
 * its position in holesPositionList. CheckBuildingComplete takes a placed block and marks its
 * hole, and CheckAndRevert turns a position back into a hint stone and clears its flag. Enter
 * fills the holes, enables rotating, moving and interacting, and shows a top message that
 * OnComplete closes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 搭完房子
/// </summary>
public class TutorialCompleteBuilding : Tutorial
{
	#region 字段
	/// <summary>
	/// 坑洞位置集合
	/// </summary>
	private List<Vector3i> holesPositionList;
	/// <summary>
	/// 坑洞完成集合
	/// </summary>
	private List<bool> holesCompleteList;
	/// <summary>
	/// 是否完成
	/// </summary>
	private bool isCompleted;
	/// <summary>
	/// 信息实体
	/// </summary>
	private UITutorialMessageEntry messageEntry;
	#endregion 字段

	#region 方法
	public TutorialCompleteBuilding(List<Vector3i> holesList)
	{
		this.description = GlobalStringManager.dict["tutorial_complete_building"];
		this.holesPositionList = holesList;
		// One false flag per hole. With an empty position list, any New_Wood_23 placement sets
		// isCompleted to true.
		this.holesCompleteList = new List<bool>();
		for (int i = 0; i < holesPositionList.Count; i++)
		{
			holesCompleteList.Add(false);
		}
	}

	/// <summary>
	/// isCompleted is not touched here. It is recomputed only on the next New_Wood_23 placement.
	/// </summary>
	public void CheckAndRevert(Vector3i position)
	{
		Map map = MonoInstance<World>.instance.map;
		for (int i = 0; i < holesPositionList.Count; i++)
		{
			// 如果是坑洞，恢复为提示方块
			if (holesPositionList[i] == position)
			{
				map.SetBlockType(holesPositionList[i].x, holesPositionList[i].y, holesPositionList[i].z, BlockType.HintStone);
				map.MarkBlockUpdate(holesPositionList[i].x, holesPositionList[i].y, holesPositionList[i].z);
				holesCompleteList[i] = false;
			}
		}
	}

	public void CheckBuildingComplete(BlockType blockType, Vector3i position)
	{
        // Any other block type changes nothing, so a hole holding another block keeps its flag
        // false.
        if (blockType == BlockType.New_Wood_23)
		{
			// 设置是否完成
			isCompleted = true;
			for (int i = 0; i < holesPositionList.Count; i++)
			{
				if (holesPositionList[i] == position)
				{
					holesCompleteList[i]  = true;
				}

				if (!holesCompleteList[i])
				{
					isCompleted = false;
				}
			}
		}
	}

	public override bool CheckComplete()
	{
		return isCompleted;
	}

	public override void Enter()
	{

		messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description,
																						MonoInstance<UIItemIconFactory>.instance.spriteNames[Block.stone.blockID],
																						UIMessage.MessagePosition.Top);
		// 填充坑洞
		FillHolesWithShadowBlock();
		// 设置操控
		MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = true;
		MonoInstance<TutorialManager>.instance.inputHandler.isMovable = true;
		MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
		// 设置需要检查的标记
		isCompleted = false;
	}

	private void FillHolesWithShadowBlock()
	{
		Map map = MonoInstance<World>.instance.map;
		for (int i = 0; i < holesPositionList.Count; i++)
		{
			map.SetBlockType(holesPositionList[i].x, holesPositionList[i].y, holesPositionList[i].z, BlockType.HintStone);
			map.MarkBlockUpdate(holesPositionList[i].x, holesPositionList[i].y, holesPositionList[i].z);
		}
	}

	public override void OnComplete()
	{
		messageEntry.ShowOver();
	}
	#endregion 方法
}
