/*
 * Plays the chest through GameTest's text commands to Run, tapping the screen centre at 640 360
 * and clicking UI paths, then checks the world's item package, map and chest packages directly.
 * PlaceChest must run first: it leaves the chest in the cell the centre tap points at, so a
 * further tap opens the chest window. Its returned map cell is the key for
 * chestPackageController.GetPackage. Every test ends with AssertNoException over the shared log.
 */
using UnityEngine;
using Xunit;

// The chest: placed from the quick bar, opened with a tap, items swapped between it and the
// package, its contents kept while it stands and dropped when it breaks.
public class ChestTests : GameTest
{
	/// <summary>
	/// Appending a slot index and "/imgBt" gives a slot's button, as ChestSlot + "0/imgBt" for the
	/// chest's first slot and PackSlot + "6/imgBt" for package slot 6.
	/// </summary>
	const string ChestSlot = "GameUI/uiChest/uiChestPackage/itemScrollView/item";
	const string PackSlot = "GameUI/uiChest/uiChestPlayerPackage/itemScrollView/item";

	// Holds two chests in quick-bar slot 0 and taps to place one in front of the player, against a
	// stone two cells ahead; returns the chest's map position.
	Vector3i PlaceChest(World world)
	{
		// A stack of two, so one chest stays in slot 0 after placing; the second test places it
		// where the first one was broken.
		world.itemPackage.itemEntrys[0] = new ItemPackageEntry((int)BlockType.Chest, 2);
		Run("hold GameUI/uiPlaying/shortPackage/item0", "release");
		Vector3 eye = world.player.trCamera.position;
		// Floors the camera position to a cell and adds centerAxis to reach map coordinates: an
		// eye at (3.7, 10.2, -1.4) gives cell (3, 10, -2) before the offset.
		Vector3i at = new Vector3i(Mathf.FloorToInt(eye.x), Mathf.FloorToInt(eye.y), Mathf.FloorToInt(eye.z)) + world.centerAxis;
		// Air ahead and stone behind give the centre tap a face to build on, so the chest lands at
		// z + 1.
		world.map.SetBlockType(at.x, at.y, at.z + 1, BlockType.Air);
		world.map.SetBlockType(at.x, at.y, at.z + 2, BlockType.Stone);
		Run("touch 640 360", "frames 2");
		Assert.Equal(BlockType.Chest, world.map.GetBlockType(at.x, at.y, at.z + 1));
		return new Vector3i(at.x, at.y, at.z + 1);
	}

	static bool Active(string path)
	{
		return EngineHost.Find(path).activeInHierarchy;
	}

	void AssertNoException()
	{
		// Joins every Exception or Error line, except those mentioning AnimalBehavior, so a
		// failure prints them instead of a bare false.
		Assert.Equal("", string.Join("\n", log.FindAll(l => (l.StartsWith("Exception") || l.StartsWith("Error")) && !l.Contains("AnimalBehavior"))));
	}

	[Fact]
	public void ItemsMovedIntoAChestStayThereAndMoveBack()
	{
		World world = EnterWorld(1, 0, 5);
		PlaceChest(world);
		Run("touch 640 360", "frames 1");
		Assert.True(Active("GameUI/uiChest"));
		Assert.False(Active("GameUI/uiPlaying"));
		int id = world.itemPackage.itemEntrys[6].id;
		int total = world.itemPackage.GetItemCount(id);

		Run("click " + PackSlot + "6/imgBt", "click " + ChestSlot + "0/imgBt");
		Assert.True(world.itemPackage.itemEntrys[6].id < 0);
		// The test expects package slot 6 to hold 140 of its item, the whole stack moved by the
		// two clicks.
		Assert.Equal(total - 140, world.itemPackage.GetItemCount(id));
		Run("click GameUI/uiChest/imgClose");
		Assert.False(Active("GameUI/uiChest"));
		Assert.True(Active("GameUI/uiPlaying"));

		Run("touch 640 360", "frames 1");
		string chest = Run("show " + ChestSlot + "0").Replace("\r", "");
		Assert.Equal("item0 [slot]\n  imgBt [icon" + id + "]\n  txtNum \"140\"\n", chest);
		Run("click " + ChestSlot + "0/imgBt", "click " + PackSlot + "6/imgBt");
		Assert.Equal(id, world.itemPackage.itemEntrys[6].id);
		Assert.Equal(total, world.itemPackage.GetItemCount(id));
		Assert.Contains("item0 [slot]\n  imgBt (off)", Run("show " + ChestSlot + "0").Replace("\r", ""));
		AssertNoException();
	}

	[Fact]
	public void BreakingAChestDropsItsContentsAndANewChestThereIsEmpty()
	{
		World world = EnterWorld(1, 0, 5);
		Vector3i at = PlaceChest(world);
		Run("touch 640 360", "frames 1");
		int id = world.itemPackage.itemEntrys[6].id;
		int total = world.itemPackage.GetItemCount(id);
		Run("click " + PackSlot + "6/imgBt", "click " + ChestSlot + "3/imgBt", "click GameUI/uiChest/imgClose");
		Assert.Equal(id, world.chestPackageController.GetPackage(at).itemEntrys[3].id);

		// Holding on the chest for five seconds breaks it; the later three-second wait lets its
		// dropped stack be gathered back.
		Run("hold 640 360", "wait 5", "release");
		Assert.Equal(BlockType.Air, world.map.GetBlockType(at.x, at.y, at.z));
		Assert.Null(world.chestPackageController.GetPackage(at));
		Run("wait 3");
		Assert.Equal(total, world.itemPackage.GetItemCount(id));

		// Slot 0 still has the second chest: the first tap places it in the same cell and the
		// second opens it.
		Run("hold GameUI/uiPlaying/shortPackage/item0", "release", "touch 640 360", "touch 640 360");
		Assert.True(Active("GameUI/uiChest"));
		Assert.All(world.chestPackageController.GetPackage(at).itemEntrys, e => Assert.True(e.id < 0));
		AssertNoException();
	}

	[Fact]
	public void ASlotPickedTwiceIsLetGoAndAStackLeavesTheQuickBarWithTheChest()
	{
		World world = EnterWorld(1, 0, 5);
		Vector3i at = PlaceChest(world);
		ItemPackageEntry entry = world.itemPackage.itemEntrys[6];
		world.itemPackage.SwitchItem(1, 6);
		Run("hold GameUI/uiPlaying/shortPackage/item1", "release", "touch 640 360", "frames 1");
		Assert.Equal(entry.id, world.handHolder.currentHoldItemId);

		Run("click " + PackSlot + "6/imgBt", "click " + PackSlot + "6/imgBt");
		Assert.Equal(-1, GameSceneController.instance.uiChest.uiChestPlayerPackage.currentSelect);
		Run("click " + ChestSlot + "0/imgBt");
		Assert.Same(entry, world.itemPackage.itemEntrys[6]);
		Assert.True(world.chestPackageController.GetPackage(at).itemEntrys[0].id < 0);

		Run("click " + PackSlot + "6/imgBt", "click GameUI/uiChest/imgClose");
		Assert.Same(entry, world.chestPackageController.GetPackage(at).itemEntrys[0]);
		Assert.True(world.itemPackage.itemEntrys[1].id < 0);
		Assert.NotEqual(entry.id, world.handHolder.currentHoldItemId);
		AssertNoException();
	}
}
