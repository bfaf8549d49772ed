using UnityEngine;
using Xunit;

// The package window: its tabs, moving items into the quick bar, buying slots, and armour.
public class PackageTests : GameTest
{
	const string Window = "GameUI/uiPackage/";

	// Starts the game (the loading scene reads the strings and the price table) and enters a
	// world.
	World Enter()
	{
		EngineHost.LoadScene(Scenes.Loading);
		Run("frames 300");
		return EnterWorld(1, 0, 5);
	}

	World Open()
	{
		World world = Enter();
		Run("click GameUI/uiPlaying/btPackage");
		return world;
	}

	// Picks quick-bar slot of the tab, then the storage cell holding the package slot index.
	void Move(string tab, int slot, int index)
	{
		Run("click " + Window + tab + "/shortPackage/item" + slot + "/imgBack", "click " + Window + tab + "/itemScrollView/item" + (index - 6) + "/imgBt");
	}

	static string Sprite(string path)
	{
		return EngineHost.Find(path).GetComponent<UISprite>().spriteName;
	}

	// An icon is shown when its object is active and it is not see-through (an empty slot's is).
	static bool IconShown(string path)
	{
		UISprite icon = EngineHost.Find(path).GetComponent<UISprite>();
		return icon.gameObject.activeSelf && icon.alpha > 0f;
	}

	static string Label(string path)
	{
		return EngineHost.Find(path).GetComponent<UILabel>().text;
	}

	static Vector3 Centre(World world, int x, int y, int z, BlockType type)
	{
		world.map.SetBlockType(x, y, z, type);
		return new Vector3(x - world.centerAxis.x + 0.5f, y + 0.5f, z - world.centerAxis.z + 0.5f);
	}

	void AssertNoException()
	{
		Assert.Equal("", string.Join("\n---\n", log.FindAll(l => (l.StartsWith("Exception") || l.StartsWith("Error")) && !l.Contains("AnimalBehavior"))));
	}

	[Fact]
	public void StartingItemsReachTheQuickBarThroughTheTabsAndWorkThere()
	{
		World world = Open();
		Assert.True(EngineHost.Find(Window + "newUITabItems").activeSelf);
		Assert.Equal("icon129", Sprite(Window + "newUITabItems/itemScrollView/item0/imgBt"));
		Assert.Equal("140", Label(Window + "newUITabItems/itemScrollView/item0/txtNum"));
		int seeds = world.itemPackage.AddItemIndex((int)BlockType.Wheat);
		Move("newUITabItems", 2, seeds);
		Assert.Equal("icon12", Sprite(Window + "newUITabItems/shortPackage/item2/imgBt"));
		Run("click " + Window + "uiTabHolder/tabFurniture");
		Assert.Equal("Furniture", Label(Window + "uiTabHolder/Title"));
		Assert.False(EngineHost.Find(Window + "newUITabItems").activeSelf);
		int torch = world.furnaturePackage.AddItemIndex((int)BlockType.Torch);
		Assert.Equal("5", Label(Window + "newUITabFurniture/itemScrollView/item" + (torch - 6) + "/txtNum"));
		Move("newUITabFurniture", 3, torch);
		// The slot picked last in the package is the one in hand after closing it.
		Run("click " + Window + "newUITabFurniture/shortPackage/item2/imgBack", "click " + Window + "imgClose");

		Assert.True(EngineHost.Find("GameUI/uiPlaying").activeSelf);
		Assert.Equal("icon12", Sprite("GameUI/uiPlaying/shortPackage/item2/imgBt"));
		Assert.Equal("icon84", Sprite("GameUI/uiPlaying/shortPackage/item3/imgBt"));
		Assert.Equal("slotSelected", Sprite("GameUI/uiPlaying/shortPackage/item2"));
		Assert.Equal("slot", Sprite("GameUI/uiPlaying/shortPackage/item3"));
		Assert.Equal(12, world.handHolder.currentHoldItemId);
		Run("click GameUI/uiPlaying/shortPackage/item3");
		// The torch in hand lights the cell it is placed in.
		Vector3i at = new Vector3i(Mathf.FloorToInt(world.player.pos.x), 110, Mathf.FloorToInt(world.player.pos.z)) + world.centerAxis;
		Vector3 stone = Centre(world, at.x, 110, at.z, BlockType.Stone);
		world.AddBlockAt(stone + new Vector3(0.495f, 0, 0));
		Assert.Equal(BlockType.Torch, world.map.GetBlockType(at.x + 1, 110, at.z));
		Assert.True(world.map.GetBlockLight(at.x + 1, 110, at.z) > 0);
		Assert.Equal(4, world.furnaturePackage.GetItemPackageEntry(torch).count);
		Assert.Equal(4, world.furnaturePackage.GetItemCount((int)BlockType.Torch));
		// The seeds, sown on farm land, grow.
		Run("click GameUI/uiPlaying/shortPackage/item2");
		Vector3 farm = Centre(world, at.x + 3, 110, at.z, BlockType.FarmLand);
		world.AddBlockAt(farm + new Vector3(0, 0.495f, 0));
		Assert.Equal(BlockType.Wheat, world.map.GetBlockType(at.x + 3, 111, at.z));
		Assert.Equal(4, world.itemPackage.GetItemPackageEntry(seeds).count);
		Chunk chunk = world.map.GetChunk((at.x + 3) >> 4, at.z >> 4);
		for (int i = 0; i < 20000 && world.map.GetBlockMetaData(at.x + 3, 111, at.z) < BlockWheat.MAX_META_DATA; i++)
		{
			chunk.RandomUpdateTick(world);
		}
		Assert.Equal(BlockWheat.MAX_META_DATA, world.map.GetBlockMetaData(at.x + 3, 111, at.z));
		AssertNoException();
	}

	[Fact]
	public void ALockedTabShowsItsErrorAndTheOpenTabStays()
	{
		Open();
		Run("click " + Window + "uiTabHolder/tabSkills");
		Assert.Equal("Your level is too low. Reach level 1 first.", Label("GameUI/uiMessage/bigErrorMessageEntry/description"));
		Assert.True(EngineHost.Find("GameUI/uiMessage/bigErrorMessageEntry").activeSelf);
		Assert.Equal("Items", Label(Window + "uiTabHolder/Title"));
		Assert.True(EngineHost.Find(Window + "newUITabItems").activeSelf);
		Assert.True(EngineHost.Find(Window + "uiTabHolder/tabSkills/ojLock").activeSelf);
		Assert.False(EngineHost.Find(Window + "uiTabHolder/tabMounts/ojLock").activeSelf);
	}

	[Fact]
	public void ExpandingBuysASlotAndIsRefusedWithoutTheMoney()
	{
		World world = Enter();
		world.itemPackage.currentCapacity = 40;
		GlobalData.coins = 1000;
		Run("click GameUI/uiPlaying/btPackage", "click " + Window + "newUITabItems/ojAddItemPackage");
		Assert.Equal("1100", Label("GameUI/uiPurchaseComfirmation/txtPrice"));
		Run("click GameUI/uiPurchaseComfirmation/btConfirm");
		Assert.Equal(40, world.itemPackage.currentCapacity);
		Assert.Equal(1000, GlobalData.coins);
		Assert.Contains("Toast: You don't have enough Coin !", log);

		GlobalData.coins = 1500;
		Run("click " + Window + "newUITabItems/ojAddItemPackage", "click GameUI/uiPurchaseComfirmation/btConfirm");
		Assert.Equal(41, world.itemPackage.currentCapacity);
		Assert.Equal(400, GlobalData.coins);
		Assert.Equal(41, GameSceneController.instance.newUITabItems.itemEntrys.Length);
		Assert.NotNull(EngineHost.Find(Window + "newUITabItems/itemScrollView/item34"));
		Assert.False(EngineHost.Find("GameUI/uiPurchaseComfirmation").activeSelf);

		// The last slot that can be bought takes the button away.
		world.itemPackage.currentCapacity = 54;
		GlobalData.gems = 50;
		Run("click " + Window + "newUITabItems/ojAddItemPackage", "click GameUI/uiPurchaseComfirmation/btConfirm");
		Assert.Equal(55, world.itemPackage.currentCapacity);
		Assert.Null(EngineHost.Find(Window + "newUITabItems/ojAddItemPackage"));
		AssertNoException();
	}

	[Fact]
	public void WornArmourShowsRaisesDefenseLowersDamageAndGoesBackWhenTakenOff()
	{
		World world = Enter();
		// As crafting gives it: in the bag and on a quick-bar slot, listed once.
		world.itemPackage.AddItem(299, 1);
		world.itemPackage.SwitchItem(1, world.itemPackage.AddItemIndex(299));
		Run("click GameUI/uiPlaying/btPackage", "click " + Window + "uiTabHolder/tabEquip", "click " + Window + "uiTabEquip/armor1/imgBack");
		Assert.Equal("1", Label(Window + "uiTabEquip/itemListView/ArmorItemEntry(Clone)/txtNum"));
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Run("show " + Window + "uiTabEquip/itemListView"), "icon299"));
		Run("click " + Window + "uiTabEquip/itemListView/ArmorItemEntry(Clone)/imgBack");

		Assert.Equal("icon299", Sprite(Window + "uiTabEquip/armor1/imgBt"));
		Assert.True(IconShown(Window + "uiTabEquip/armor1/imgBt"));
		Assert.Equal("3", Label("GameUI/uiPlaying/objPlayerStatus/defenseValue"));
		Assert.Equal(0, world.itemPackage.GetItemCount(299));
		Assert.False(IconShown(Window + "uiTabEquip/itemListView/ArmorItemEntry(Clone)/imgBt"));
		Assert.True(EngineHost.Find(Window + "uiTabEquip/playerModel/part1").GetComponent<MeshRenderer>().enabled);
		world.player.OnDamage(DamageType.Entity, 10f);
		Assert.Equal(20f - 10f * 22f / 25f, world.player.health, 3);
		Assert.Equal(79, world.player.armorManager.GetPackageEntry(1).durability);

		Run("click " + Window + "uiTabEquip/armor1/imgBack");
		Assert.Equal("0", Label("GameUI/uiPlaying/objPlayerStatus/defenseValue"));
		Assert.Equal(1, world.itemPackage.GetItemCount(299));
		Assert.False(IconShown(Window + "uiTabEquip/armor1/imgBt"));
		world.player.OnDamage(DamageType.Entity, 5f);
		Assert.Equal(20f - 8.8f - 5f, world.player.health, 3);
		AssertNoException();
	}

	// A stack of pieces, grown on the picked quick-bar slot: when the worn one gives way the next
	// goes on at full durability.
	[Fact]
	public void AWornOutArmourPieceGivesWayToTheNextOfItsStack()
	{
		World world = Enter();
		world.itemPackage.AddItem(299, 1);
		world.itemPackage.SwitchItem(0, world.itemPackage.AddItemIndex(299));
		Run("click GameUI/uiPlaying/shortPackage/item0");
		world.itemPackage.AddItemNumber();
		world.player.armorManager.EquipArmor(1, world.itemPackage.itemEntrys[0]);
		for (int i = 0; i < 81; i++)
		{
			world.player.OnDamage(DamageType.Entity, 0.1f);
		}
		Assert.Equal(150, world.player.armorManager.GetPackageEntry(1).count);
		Assert.Equal(79, world.player.armorManager.GetPackageEntry(1).durability);
	}

	// The first empty slot past the quick bar.
	static int FirstEmpty(ItemPackageEntry[] entries)
	{
		return System.Array.FindIndex(entries, 6, entry => entry.id < 0);
	}

	// Adding fills slots past the quick bar only, so a bag full there has no room, and a stack
	// linked to the quick bar is counted once.
	[Fact]
	public void ABagFullPastTheQuickBarHasNoRoom()
	{
		World world = Enter();
		world.itemPackage.currentCapacity = FirstEmpty(world.itemPackage.itemEntrys);
		world.flowerPackage.currentCapacity = FirstEmpty(world.flowerPackage.flowerEntrys);
		world.foodPackage.currentCapacity = FirstEmpty(world.foodPackage.foodEntrys);
		world.furnaturePackage.currentCapacity = FirstEmpty(world.furnaturePackage.furnatureEntrys);
		Assert.Equal(1, world.itemPackage.CheckPackageCapacityForAddItem(299, 1));
		Assert.Equal(1, world.flowerPackage.CheckPackageCapacityForAddItem(299, 1));
		Assert.Equal(1, world.foodPackage.CheckPackageCapacityForAddItem(299, 1));
		Assert.Equal(1, world.furnaturePackage.CheckPackageCapacityForAddItem(299, 1));
		world.itemPackage.SwitchItem(0, world.itemPackage.AddItemIndex(12));
		Assert.Equal(5, world.itemPackage.CheckPackageCapacityForAddItem(12, 150));
	}

	// Totals count every stack once: food in two stacks, a stack grown on the picked quick-bar
	// slot, and a quick-bar stack dropped with the rest.
	[Fact]
	public void EveryStackCountsOnceInTotalsAndDrops()
	{
		World world = Enter();
		world.foodPackage.AddItem(Item.orange.id, 200);
		Assert.Equal(205, world.foodPackage.GetItemCount(Item.orange.id));

		int seeds = world.itemPackage.AddItemIndex(12);
		world.itemPackage.SwitchItem(0, seeds);
		Run("click GameUI/uiPlaying/shortPackage/item0");
		world.itemPackage.AddItemNumber();
		Assert.Equal(world.itemPackage.itemEntrys[seeds].count, world.itemPackage.GetItemCount(12));

		world.itemPackage.Clear();
		world.itemPackage.AddItem(12, 5);
		world.itemPackage.SwitchItem(0, world.itemPackage.AddItemIndex(12));
		world.itemPackage.DropoutAllItems();
		Assert.Equal(5, Assert.Single(FallObjectController.instance.usingFallObjectBlocks.FindAll(f => f.itemID == 12)).amount);
	}
}
