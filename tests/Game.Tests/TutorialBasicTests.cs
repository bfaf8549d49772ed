using UnityEngine;
using Xunit;

// The first three tutorials on the tutorial map, entered from the menu and played with the
// host's commands; "next" in the quit menu goes on to the following tutorial.
public class TutorialBasicTests : TutorialJobTest
{
	const string ChestSlot = "GameUI/uiChest/uiChestPackage/itemScrollView/item";
	const string PackSlot = "GameUI/uiChest/uiChestPlayerPackage/itemScrollView/item";
	const string CraftTab = "GameUI/uiPackage/uiTabCrafting/";
	// Four drags across the screen: more than the 120 degrees the first step asks.
	static readonly string[] Swipes = string.Join("\n", System.Linq.Enumerable.Repeat("hold 100 360\nhold 400 360\nhold 700 360\nhold 1000 360\nhold 1200 360\nrelease", 4)).Split('\n');

	// Walks with the joystick toward each point in turn until the step sees the player there.
	void Walk(params float[] xz)
	{
		Assert.Equal("MoveToTarget", Step);
		for (int p = 0; p < xz.Length && Step == "MoveToTarget"; p += 2)
		{
			for (int i = 0; i < 100 && Step == "MoveToTarget"; i++)
			{
				Vector3 to = new Vector3(xz[p], world.player.pos.y, xz[p + 1]) - world.player.pos;
				if (to.magnitude < 1f)
				{
					break;
				}
				world.player.SetRotation(Quaternion.LookRotation(to));
				Run("stick 0 100", "frames 3");
			}
		}
		Run("stick 0 0");
		Do("MoveToTarget");
	}

	// Places the held block in the cell as a tap on the face below it (or on the side, from the
	// cell before it along z) does: World.AddBlockAt.
	void Place(Vector3i cell)
	{
		bool below = world.map.GetBlockType(cell.x, cell.y - 1, cell.z) != BlockType.Air;
		world.AddBlockAt(new Vector3(cell.x + 0.5f, below ? cell.y - 0.001f : cell.y + 0.5f, below ? cell.z + 0.5f : cell.z - 0.001f));
	}

	// Looks at a point of the world.
	void Look(Vector3 point)
	{
		world.player.SetRotation(Quaternion.LookRotation(point - world.player.trCamera.position));
	}

	[Fact]
	public void BasicTurnsMovesDigsTheTreeAndCollectsWoodThenNextIsBuild()
	{
		EnterTutorial(0);
		Assert.Equal(new Vector3(72.5f, 33, 72.5f), world.player.pos);
		Do("RotateCamera", Swipes);
		Do("Move", "stick 0 100", "frames 60", "stick 0 0");
		Do("ShowTarget");
		Walk(70.5f, 62.5f);
		Do("ShowTarget");
		Do("AutoDigging", "wait 0.5", "touch 640 360");
		Assert.Equal(BlockType.Air, world.map.GetBlockType(68, 34, 62));
		Do("ShowTarget");
		// Digging the ground is not the tree: the step stays.
		Vector3 tree = world.player.trCamera.position + world.player.trCamera.forward;
		Vector3 ground = new Vector3(world.player.pos.x, 32.5f, world.player.pos.z) + (world.player.pos - new Vector3(68.5f, 33, 62.5f)).normalized;
		Look(ground);
		Run("hold 640 360", "wait 4", "release");
		Assert.Equal(BlockType.Air, world.map.GetBlockType(Mathf.FloorToInt(ground.x), 32, Mathf.FloorToInt(ground.z)));
		Assert.Equal("Digging", Step);
		Look(tree);
		Do("Digging", "hold 640 360", "wait 4", "release");
		Do("Collect", "stick 0 100", "frames 40", "stick 0 0");
		Assert.Equal(2, world.itemPackage.GetItemCount(5));
		Run("wait 2.1");
		Assert.True(TutorialManager.instance.quitMenu.activeSelf);
		Run("click GameUI/quitMenu/btNext");
		world = WaitLoaded();
		Assert.Equal(1, GlobalData.worldID);
		Assert.True(world.isTutorial);
		Assert.Equal(BlockType.Wood, world.map.GetBlockType(68, 34, 62));
		AssertNoException();
	}

	[Fact]
	public void BuildFillsTheHolesMeetsTheSnowmanAndFightsWithTheWoodenSword()
	{
		EnterTutorial(1);
		Do("RotateCamera", Swipes);
		Assert.Equal(BlockType.AirWall, world.map.GetBlockType(60, 40, 64));
		Do("Move", "stick 0 100", "frames 45", "stick 0 0");
		Assert.Equal(BlockType.Air, world.map.GetBlockType(60, 40, 64));
		Do("ShowTarget");
		Walk(64, 60, 60.5f, 47.5f);
		Do("ShowTarget");
		Do("ShowHoles", "wait 1.1", "touch 640 360");
		Do("OpenPackage", "click GameUI/uiPlaying/btPackage");
		Do("SelectItemInPackage", "frames 2", "click GameUI/uiPackage/newUITabItems/shortPackage/item0/imgBack", "click GameUI/uiPackage/newUITabItems/itemScrollView/item0/imgBt");
		Do("ClosePackage", "click GameUI/uiPackage/imgClose");
		Do("SelectItem", "click GameUI/uiPlaying/shortPackage/item0");
		// Each hint block is filled as a tap on the face next to it places the block
		// (World.AddBlockAt), from below or, over the door, from the side. A block outside the
		// marked cells does not count, and a filled hole dug out again is a hint block once more.
		Place(new Vector3i(66, 33, 49));
		Assert.Equal(BlockType.New_Wood_23, world.map.GetBlockType(66, 33, 49));
		System.Collections.Generic.List<Vector3i> holes = new System.Collections.Generic.List<Vector3i>();
		for (int y = 33; y <= 35; y++)
		{
			for (int x = 68; x <= 77; x++)
			{
				for (int z = 45; z <= 53; z++)
				{
					if (world.map.GetBlockType(x, y, z) == BlockType.HintStone)
					{
						holes.Add(new Vector3i(x, y, z));
					}
				}
			}
		}
		Assert.Equal(29, holes.Count);
		holes.GetRange(0, 28).ForEach(Place);
		world.blockRemover.DigBlockAt(holes[0]);
		Assert.Equal(BlockType.HintStone, world.map.GetBlockType(68, 33, 45));
		Place(holes[28]);
		Run("frames 2");
		Assert.Equal("CompleteBuilding", Step);
		Place(holes[0]);
		Do("CompleteBuilding");
		Run("frames 2");
		Do("ShowTarget");
		Walk(62, 60, 58.5f, 70.5f);
		FightTheSnowman();
	}

	[Fact]
	public void CombatTakesPlanksAndSticksFromTheChestCraftsAWoodenSwordAndFights()
	{
		EnterTutorial(2);
		Do("ShowTarget");
		Walk(75.5f, 65.5f);
		Do("ShowTarget");
		Do("OpenChest", "touch 640 360");
		Do("SelectItemInChest", "frames 2", "click " + ChestSlot + "0/imgBt");
		Do("SwapItemToPackage", "click " + PackSlot + "6/imgBt");
		Do("SelectItemInChest", "frames 2", "click " + ChestSlot + "1/imgBt");
		Do("SwapItemToPackage", "click " + PackSlot + "7/imgBt");
		Do("CloseChest", "click GameUI/uiChest/imgClose");
		Do("ShowTarget");
		Walk(70.5f, 65.5f);
		Do("ShowTarget");
		Do("OpenCraftTable", "touch 640 360");
		NewUIItemCraftEntry sword = GameSceneController.instance.uiPackage.uiTabCrafting.GetCraftEntry(Item.woodSword.id);
		Do("SelectCraft", "frames 2", "click " + CraftTab + sword.transform.parent.name + "/" + sword.name + "/imgBt");
		Do("Craft", "click " + CraftTab + "imgCrafting");
		Do("ClosePackage", "click GameUI/uiPackage/imgClose");
		Do("ShowTarget");
		Walk(58.5f, 70.5f);
		FightTheSnowman();
	}

	[Fact]
	public void SkipOpensTheQuitMenuAndNextAfterTheLastTutorialGoesToTheTitleLeavingNoWorld()
	{
		EnterTutorial(5);
		Assert.Same(TutorialManager.instance.btSkip, GameSceneController.instance.uiPause.btSkip);
		Run("click Tutorial/btSkip");
		Assert.True(TutorialManager.instance.quitMenu.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Run("click GameUI/quitMenu/btContinue");
		Assert.False(TutorialManager.instance.quitMenu.activeSelf);
		Assert.True(TutorialManager.instance.btSkip.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Run("click Tutorial/btSkip", "click GameUI/quitMenu/btNext", "frames 120");
		Assert.NotNull(EngineHost.Find("MainUI"));
		Assert.False(System.IO.Directory.Exists(SaveHelper.GetWorldPath(5)));
	}

	// The end of Build and Combat: the snowman comes, hurts the player and falls to the sword.
	void FightTheSnowman()
	{
		Do("ShowTarget");
		Do("ShowEnemy", "wait 1.1", "touch 640 360");
		Do("ShowHealth", "wait 1.1", "touch 640 360");
		Do("GetAttacked", "wait 5");
		Do("LoseHealth", "wait 1.1", "touch 640 360");
		// The quick bar shows the sword the last step put in slot 0.
		Assert.Equal("icon256", EngineHost.Find("GameUI/uiPlaying/shortPackage/item0/imgBt").GetComponent<UISprite>().spriteName);
		Do("SelectItem", "click GameUI/uiPlaying/shortPackage/item0");
		EntityLiving snowman = TutorialManager.instance.entityEnemy;
		for (int i = 0; i < 20 && snowman.gameObject.activeSelf; i++)
		{
			Look(snowman.pos + new Vector3(0, 1, 0));
			Run("touch 640 360", "frames 10");
		}
		Assert.Equal("end", Step);
		Run("wait 2.1");
		Assert.True(TutorialManager.instance.quitMenu.activeSelf);
		AssertNoException();
	}
}
