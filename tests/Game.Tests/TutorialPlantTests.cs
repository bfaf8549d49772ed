using UnityEngine;
using Xunit;

// Tutorial 3, plant and food: seeds from the grass, ploughing and sowing, the wheat ripe after
// dark and harvested, the oven placed, bread baked with fuel and eaten.
public class TutorialPlantTests : TutorialJobTest
{
	const string Window = "GameUI/uiConverter";

	[Fact]
	public void WheatIsSownHarvestedAndBakedIntoBreadThatIsEaten()
	{
		EnterTutorial(3);
		Do("ShowTarget");
		Do("Digging", "hold 640 360", "frames 10", "release");
		Do("Collect", "wait 1", "stick 0 100", "wait 0.5", "stick 0 0");
		Do("SetInputState");
		Do("SelectItem", Slot(Item.woodHoe.id), "release");
		// Bare grass land beside the tall grass.
		Aim(73, 71);
		Do("Plough", "touch 640 360");
		Assert.Equal(BlockType.FarmLand, world.map.GetBlockType(73, 32, 71));
		Do("SetInputState");
		Assert.Contains(GlobalStringManager.dict["tutorial_select_seed"], Run("show GameUI/uiMessage"));
		Do("SelectItem", Slot(12), "release");
		Do("PlaceBlock", "touch 640 360");
		Do("WheatGrowth", "wait 3.5");
		Vector3i wheat = Manager.WheatPos;
		Assert.Equal(BlockWheat.MAX_META_DATA, world.map.GetBlockMetaData(wheat.x, wheat.y, wheat.z));
		Do("ShowTargetWheat");
		Do("Digging", "hold 640 360", "frames 10", "release");
		Do("Collect", "wait 1", "stick 0 100", "wait 0.4", "stick 0 0");
		Do("SetInputState");
		Do("SelectItem", Slot(241), "release");
		// Beside the player, not where it stands.
		Aim(74, 73);
		Do("PlaceBlock", "touch 640 360");
		Do("ShowTargetOven");
		Do("OpenOven", "touch 640 360", "frames 1");
		NewUIItemCraftEntry bread = GameSceneController.instance.uiConverter.GetCraftEntry(Item.bread.id);
		Do("SelectInOven", "click " + Window + "/" + bread.transform.parent.name + "/" + bread.name + "/imgBt");
		Do("AddMaterialInOven", "click " + Window + "/imgBtAdd");
		Do("OpenFuelDialog", "click " + Window + "/imgFuelButton");
		Do("SelectFuel", "click " + Window + "/ojDialogFuelList/fuelScrollView/" + GameSceneController.instance.uiConverter.GetFuelEntry(33).name + "/imgBt");
		Do("OvenWait", "wait 4");
		Do("SelectConverterProduct", "click " + Window + "/queue/queue0/imgBt");
		Do("CloseOven", "click " + Window + "/imgClose");
		Tap("ShowFoodLevel");
		Do("SelectItem", Slot(Item.bread.id), "release");
		Do("Eat", "hold 640 360", "wait 2", "release");
		Assert.Equal("end", Step);
		AssertNoException();
	}

	[Fact]
	public void DiggingTheGroundWhereTheStepAsksForGrassDoesNotEndIt()
	{
		EnterTutorial(3);
		Do("ShowTarget");
		// Down at the bare grass land beside the tall grass.
		world.player.SetRotation(Quaternion.Euler(60, 90, 0));
		Run("hold 640 360", "wait 2", "release", "frames 2");
		Assert.Equal(BlockType.Air, world.map.GetBlockType(73, 32, 72));
		Assert.Equal("Digging", Step);
		Assert.False(Manager.CheckBlock(BlockType.Grass));
	}
}
