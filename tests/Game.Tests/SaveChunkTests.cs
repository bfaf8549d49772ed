using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

// What belongs to a chunk is saved with its blocks: dug and placed blocks, a chest's contents, a
// furnace's queue and fuel, creatures and items on the ground come back after leaving to the title
// and entering again; tamed creatures stay out, and an old chunk file of blocks only still loads.
public class SaveChunkTests : GameTest
{
	const string ChestSlot = "GameUI/uiChest/uiChestPackage/itemScrollView/item";
	const string PackSlot = "GameUI/uiChest/uiChestPlayerPackage/itemScrollView/item";
	const string Window = "GameUI/uiConverter";

	// Turns the camera to the yaw and puts a block of type two cells ahead of the eye, with air
	// between; returns the block's map position.
	static Vector3i Ahead(World world, float yaw, BlockType type)
	{
		world.player.trCamera.eulerAngles = new Vector3(0, yaw, 0);
		Vector3 eye = world.player.trCamera.position;
		Vector3 forward = world.player.trCamera.forward;
		Vector3i step = new Vector3i(Mathf.RoundToInt(forward.x), 0, Mathf.RoundToInt(forward.z));
		Vector3i at = new Vector3i(Mathf.FloorToInt(eye.x), Mathf.FloorToInt(eye.y), Mathf.FloorToInt(eye.z)) + world.centerAxis + step;
		world.map.SetBlockType(at.x, at.y, at.z, BlockType.Air);
		at += step;
		world.map.SetBlockType(at.x, at.y, at.z, type);
		return at;
	}

	// Leaves to the title as the pause menu does and enters the world again.
	World ReEnter(int worldId)
	{
		GameSceneController.instance.BackToTitle();
		Run("frames 3");
		Assert.Equal(Scenes.Main, EngineHost.currentScene);
		return EnterWorld(worldId, 0, 5);
	}

	void AssertNoException()
	{
		Assert.Equal("", string.Join("\n", log.FindAll(l => (l.StartsWith("Exception") || l.StartsWith("Error")) && !l.Contains("AnimalBehavior"))));
	}

	[Fact]
	public void DugAndPlacedBlocksAChestsContentsAndAFurnacesQueueComeBack()
	{
		World world = EnterWorld(1, 4242, 30);
		// Digs the ground under the feet, looking down.
		world.player.trCamera.eulerAngles = new Vector3(90, 0, 0);
		Vector3 feet = world.player.pos;
		Vector3i dug = new Vector3i(Mathf.FloorToInt(feet.x), Mathf.FloorToInt(feet.y) - 1, Mathf.FloorToInt(feet.z)) + world.centerAxis;
		Run("hold 640 360", "wait 5", "release", "frames 10");
		Assert.Equal(BlockType.Air, world.map.GetBlockType(dug.x, dug.y, dug.z));

		// Places a chest from the quick bar against a stone and moves a stack into it.
		world.itemPackage.itemEntrys[0] = new ItemPackageEntry((int)BlockType.Chest, 2);
		Vector3i chest = Ahead(world, 0, BlockType.Stone) - new Vector3i(0, 0, 1);
		Run("hold GameUI/uiPlaying/shortPackage/item0", "release", "touch 640 360", "frames 2", "touch 640 360", "frames 1");
		Assert.Equal(BlockType.Chest, world.map.GetBlockType(chest.x, chest.y, chest.z));
		int id = world.itemPackage.itemEntrys[6].id;
		Run("click " + PackSlot + "6/imgBt", "click " + ChestSlot + "0/imgBt", "click GameUI/uiChest/imgClose");

		// Starts a furnace behind the player: glass from sand, a plank of fuel.
		world.itemPackage.AddItem(6, 2);
		world.itemPackage.AddItem(33, 1);
		Vector3i furnace = Ahead(world, 180, BlockType.Furnance);
		Run("touch 640 360", "frames 2");
		string glass = GameSceneController.instance.uiConverter.GetCraftEntry(16).transform.parent.name + "/" + GameSceneController.instance.uiConverter.GetCraftEntry(16).name;
		Run("click " + Window + "/" + glass + "/imgBt", "click " + Window + "/imgBtAdd", "click " + Window + "/imgBtAdd");
		Run("click " + Window + "/imgFuelButton");
		Run("click " + Window + "/ojDialogFuelList/fuelScrollView/" + GameSceneController.instance.uiConverter.GetFuelEntry(33).name + "/imgBt");
		Run("click " + Window + "/imgClose", "frames 10");
		ItemTimedConverter converter = world.converters[furnace];
		int left = converter.leftEnergy;
		int percentage = converter.GetCurrentCompounds()[0].percentage;

		world = ReEnter(1);
		Assert.Equal(BlockType.Air, world.map.GetBlockType(dug.x, dug.y, dug.z));
		Assert.Equal(BlockType.Chest, world.map.GetBlockType(chest.x, chest.y, chest.z));
		Assert.Equal(BlockType.Furnance, world.map.GetBlockType(furnace.x, furnace.y, furnace.z));
		ItemPackageEntry entry = world.chestPackageController.GetPackage(chest).itemEntrys[0];
		Assert.Equal(id + " 140", entry.id + " " + entry.count);
		converter = world.converters[furnace];
		CompoundBundle bundle = converter.GetCurrentCompounds()[0];
		Assert.Equal("16 2", bundle.compound.itemTo + " " + bundle.count);
		Assert.True(converter.leftEnergy > 0 && converter.leftEnergy <= left, converter.leftEnergy + " of " + left);
		Assert.True(bundle.percentage + bundle.finished * 10 >= percentage);
		AssertNoException();
	}

	[Fact]
	public void ACreatureAndAnItemOnTheGroundComeBackButNotATamedCreature()
	{
		World world = EnterWorld(2, 4242, 5);
		Vector3 feet = world.player.pos;
		AnimalCreator.instance.Create(new AnimalCreateRequest(AnimalType.horse, feet + new Vector3(4, 0, 0), Quaternion.identity, 6, 0));
		EntityLiving tamed = AnimalCreator.instance.Create(new AnimalCreateRequest(AnimalType.horse, feet + new Vector3(-4, 0, 0), Quaternion.identity, 7, 0));
		tamed.isTamed = true;
		FallObjectController.instance.CreateFallObject(feet + new Vector3(0, 1, 6), 5, 3, -1, false);
		Run("frames 10");

		world = ReEnter(2);
		EntityLiving horse = AnimalCreator.instance.usingEntityTable[(int)AnimalType.horse].Find(h => h.GetHealth() == 6f);
		Assert.NotNull(horse);
		Assert.True(Vector3.Distance(horse.pos, feet) < 8, "horse at " + horse.pos + ", player was at " + feet);
		Assert.DoesNotContain(AnimalCreator.instance.usingEntityTable[(int)AnimalType.horse], h => h.GetHealth() == 7f);
		EntityFallObject item = FallObjectController.instance.usingFallObjectBlocks.Find(f => f.itemID == 5 && f.amount == 3);
		Assert.NotNull(item);
		Assert.True(Vector3.Distance(item.pos, feet) < 8, "item at " + item.pos);
		AssertNoException();
	}

	[Fact]
	public void AnOldChunkFileOfBlocksOnlyStillLoads()
	{
		// Version 1: the blocks, metadata and biomes, nothing after them.
		string folder = SaveHelper.GetWorldPath(3);
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "world.txt"), "seed,4242\n");
		byte[] blocks = new byte[32768];
		for (int x = 0; x < 16; x++)
		{
			for (int z = 0; z < 16; z++)
			{
				for (int y = 0; y <= 60; y++)
				{
					blocks[x * 2048 + y * 16 + z] = (byte)BlockType.Stone;
				}
			}
		}
		blocks[5 * 2048 + 61 * 16 + 5] = (byte)BlockType.Glass;
		using (BinaryWriter writer = new BinaryWriter(new DeflateStream(File.Create(Path.Combine(folder, "chunk_0_0.dat")), CompressionLevel.Fastest)))
		{
			writer.Write((byte)1);
			writer.Write(true);
			writer.Write(blocks);
			writer.Write(new byte[32768]);
			writer.Write(new byte[256]);
		}

		World world = EnterWorld(3, 0, 5);
		Assert.Equal(BlockType.Glass, world.map.GetBlockType(5, 61, 5));
		Assert.Equal(BlockType.Stone, world.map.GetBlockType(9, 60, 9));
		Assert.Equal(BlockType.Air, world.map.GetBlockType(9, 61, 9));
		AssertNoException();
	}
}
