/*
 * Drives crafting through UI clicks built from CraftEntry, which finds a product's recipe entry in
 * whichever list is open (the converter window if active, else the package's crafting tab) and
 * returns the part of its path to append to Tab or Window. Stations are placed with Ahead and
 * opened by a tap at the screen centre. Count reads package totals by item id before and after
 * each action.
 */
using UnityEngine;
using Xunit;

// Crafting in the package and at the crafting table, and the furnace and oven with their fuel and
// queue.
public class CraftTests : GameTest
{
	const string Tab = "GameUI/uiPackage/uiTabCrafting";
	const string Window = "GameUI/uiConverter";

	World Enter()
	{
		return EnterWorld(1, 0, 5);
	}

	// Puts a block of type two cells ahead of the eye, with air between, where a tap reaches it.
	static void Ahead(World world, BlockType type)
	{
		Vector3 eye = world.player.trCamera.position;
		// Floors the eye to a cell and adds centerAxis for map coordinates; the block goes at z +
		// 2 behind a cleared cell.
		Vector3i at = new Vector3i(Mathf.FloorToInt(eye.x), Mathf.FloorToInt(eye.y), Mathf.FloorToInt(eye.z)) + world.centerAxis;
		world.map.SetBlockType(at.x, at.y, at.z + 1, BlockType.Air);
		world.map.SetBlockType(at.x, at.y, at.z + 2, type);
	}

	static int Count(World world, int id)
	{
		return world.itemPackage.GetItemCount(id);
	}

	// The recipe entry of product id in the crafting tab or the converter window.
	static string CraftEntry(int id)
	{
		NewUIItemCraftEntry entry = GameSceneController.instance.uiConverter.gameObject.activeSelf
			? GameSceneController.instance.uiConverter.GetCraftEntry(id)
			: GameSceneController.instance.uiPackage.uiTabCrafting.GetCraftEntry(id);
		// Returns "parent/name" for a click path; null when the open list offers no such recipe,
		// as the Null asserts use.
		return entry == null ? null : entry.transform.parent.name + "/" + entry.name;
	}

	void OpenCraftingTab()
	{
		Run("call GameUI/uiPlaying ShowUIPackage", "click GameUI/uiPackage/imgCrafting");
	}

	[Fact]
	public void CraftingAddsTheProductAndTakesTheMaterials()
	{
		World world = Enter();
		int wood = Count(world, 5);
		OpenCraftingTab();
		Assert.True(GameSceneController.instance.uiPackage.uiTabCrafting.gameObject.active);
		Run("click " + Tab + "/" + CraftEntry(33) + "/imgBt", "click " + Tab + "/imgCrafting");
		// Recipe 33 takes one of item 5 and gives 4 from none: 10 of item 5 would become 9.
		Assert.Equal(wood - 1, Count(world, 5));
		Assert.Equal(4, Count(world, 33));
	}

	[Fact]
	public void WithoutMaterialsTheRecipeIsUnavailableAndCraftingChangesNothing()
	{
		World world = Enter();
		OpenCraftingTab();
		string table = Tab + "/" + CraftEntry(9);
		// The show text contains ojUnavailable while the package lacks the materials.
		Assert.Contains("ojUnavailable", Run("show " + table));
		Run("click " + table + "/imgBt", "click " + Tab + "/imgCrafting");
		Assert.Equal(0, Count(world, 9));
		Assert.Equal(0, Count(world, 33));
		world.itemPackage.AddItem(33, 4);
		// Clicking the tab again makes the entry be read anew with the four of item 33 added.
		Run("click GameUI/uiPackage/imgCrafting");
		Assert.DoesNotContain("ojUnavailable", Run("show " + Tab + "/" + CraftEntry(9)));
	}

	[Fact]
	public void WorkbenchRecipesNeedTheCraftingTable()
	{
		World world = Enter();
		int ore = Count(world, 64);
		world.itemPackage.AddItem(64, 4);
		OpenCraftingTab();
		Assert.Null(CraftEntry(Item.compass.id));
		// Closing the package and showing the playing UI lets the screen-centre tap reach the
		// table.
		GameSceneController.instance.uiPackage.gameObject.SetActive(false);
		GameSceneController.instance.uiPlaying.Show();
		Ahead(world, BlockType.CraftingTable);
		Run("touch 640 360", "frames 2");
		Assert.True(GameSceneController.instance.uiPackage.uiTabCrafting.gameObject.active);
		Run("click " + Tab + "/" + CraftEntry(Item.compass.id) + "/imgBt", "click " + Tab + "/imgCrafting");
		Assert.Equal(1, Count(world, Item.compass.id));
		// Ore is counted before the 4 are added, so equality means the compass took exactly those
		// 4.
		Assert.Equal(ore, Count(world, 64));
	}

	[Fact]
	public void FurnaceFinishesAQueuedProductWhileShutAndItIsClaimed()
	{
		World world = Enter();
		world.itemPackage.AddItem(6, 1);
		world.itemPackage.AddItem(33, 1);
		Ahead(world, BlockType.Furnance);
		Run("touch 640 360", "frames 2");
		Assert.True(GameSceneController.instance.uiConverter.gameObject.active);
		// Choosing recipe 16 and adding it to the queue takes item 6 at once; "0/1" is what the
		// queue entry shows before fuel.
		Run("click " + Window + "/" + CraftEntry(16) + "/imgBt", "click " + Window + "/imgBtAdd");
		Assert.Equal(0, Count(world, 6));
		Assert.Contains("\"0/1\"", Run("show " + Window + "/queue/queue0"));
		Run("click " + Window + "/imgFuelButton");
		NewUIItemPackageEntry fuel = GameSceneController.instance.uiConverter.GetFuelEntry(33);
		Run("click " + Window + "/ojDialogFuelList/fuelScrollView/" + fuel.name + "/imgBt");
		Assert.Equal(0, Count(world, 33));
		Run("click " + Window + "/imgClose");
		Assert.True(GameSceneController.instance.uiPlaying.gameObject.active);
		// Four seconds with the window closed; the product is done when it is reopened.
		Run("wait 4");
		Run("touch 640 360", "frames 2");
		Assert.Contains("\"1/1\"", Run("show " + Window + "/queue/queue0"));
		int glass = Count(world, 16);
		Run("click " + Window + "/queue/queue0/imgBt");
		Assert.Equal(glass + 1, Count(world, 16));
		// Claiming removes the finished entry's "1/1" from the queue.
		Assert.DoesNotContain("1/1", Run("show " + Window + "/queue"));
	}

	[Fact]
	public void OvenWithoutFuelWaits()
	{
		World world = Enter();
		world.itemPackage.AddItem(Item.ripeWheat.id, 3);
		Ahead(world, BlockType.Oven);
		Run("touch 640 360", "frames 2");
		Assert.Null(CraftEntry(16));
		Run("click " + Window + "/" + CraftEntry(Item.bread.id) + "/imgBt", "click " + Window + "/imgBtAdd", "wait 5");
		// Queuing bread takes all three ripe wheat, though nothing is made without fuel.
		Assert.Equal(0, Count(world, Item.ripeWheat.id));
		Assert.Contains("\"0/1\"", Run("show " + Window + "/queue/queue0"));
		Run("click " + Window + "/queue/queue0/imgBt");
		// Claiming an unfinished entry gives no bread.
		Assert.Equal(0, Count(world, Item.bread.id));
	}
}
