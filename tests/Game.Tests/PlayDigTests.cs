using UnityEngine;
using Xunit;

// Digging: the time set by hardness and the held tool, the removed block with its light and its
// drop picked up into the package the item belongs to; bedrock stays.
public class PlayDigTests : GameTest
{
	// Enters world 1, generated from a fixed seed so the ground is the same in every run.
	World Enter()
	{
		return EnterWorld(1, 4242, 30);
	}

	// The cell under the player's feet, dy further down, relative to centerAxis as the hand
	// state passes it to Digging.
	static Vector3i Below(World world, int dy)
	{
		Vector3 feet = world.player.pos;
		return new Vector3i(Mathf.FloorToInt(feet.x), Mathf.FloorToInt(feet.y) - 1 - dy, Mathf.FloorToInt(feet.z));
	}

	static BlockType TypeAt(World world, Vector3i local)
	{
		return world.map.GetBlockType(local.x + world.centerAxis.x, local.y, local.z + world.centerAxis.z);
	}

	// Calls Digging each frame as the hand state does while the touch stays; returns the frames
	// until the block is gone, or -1.
	static int DigFrames(World world, Vector3i local, int limit)
	{
		for (int i = 1; i <= limit; i++)
		{
			world.blockRemover.Digging(local);
			EngineHost.Frame();
			if (TypeAt(world, local) != TypeAtStart)
			{
				return i;
			}
		}
		return -1;
	}

	static BlockType TypeAtStart;

	[Fact]
	public void HoldingOnABlockDigsItAndItsDropIsPickedUp()
	{
		World world = Enter();
		// The camera looks straight down at the block under the feet.
		world.player.trCamera.eulerAngles = new Vector3(90, 0, 0);
		Vector3i below = Below(world, 0);
		int x = below.x + world.centerAxis.x, y = below.y, z = below.z + world.centerAxis.z;
		Block block = world.map.GetBlock(x, y, z);
		int drop = block.GetDropItem(0);
		Assert.Equal("GrassLand Dirt", block.type + " " + (BlockType)drop);
		int before = world.itemPackage.GetItemCount(drop);
		Assert.Equal(0, world.map.GetSkyLight(x, y, z));

		Run("hold 640 360", "frames 20");
		Assert.True(GameSceneController.instance.diggingProgress.gameObject.activeSelf);
		Assert.InRange(GameSceneController.instance.diggingProgress.progress, 0.01f, 0.99f);
		for (int i = 0; i < 150 && world.map.GetBlockType(x, y, z) != BlockType.Air; i++)
		{
			Run("frames 1");
		}
		Run("release");

		Assert.Equal(BlockType.Air, world.map.GetBlockType(x, y, z));
		Assert.Equal(15, world.map.GetSkyLight(x, y, z));
		Assert.False(GameSceneController.instance.diggingProgress.gameObject.activeSelf);
		Run("wait 3");
		Assert.Equal(before + 1, world.itemPackage.GetItemCount(drop));
	}

	[Fact]
	public void TheMatchingToolDigsFaster()
	{
		World world = Enter();
		Vector3i stone = Below(world, 0);
		while (TypeAt(world, stone) != BlockType.Stone)
		{
			stone.y--;
		}
		TypeAtStart = BlockType.Stone;
		// Standing on the ground, out of water: no penalty.
		Assert.True(world.player.isGrounded && !world.player.isInWater);
		int bare = DigFrames(world, stone, 600);
		// Bare hands on a block that needs a pickaxe: a third of 66.666 / hardness percent a second.
		float hardness = Block.stone.GetBlockHardness();
		Assert.InRange(bare, 100f / (66.666f / hardness * 0.33f) * 30 - 3, 100f / (66.666f / hardness * 0.33f) * 30 + 3);

		stone.y--;
		Assert.Equal(BlockType.Stone, TypeAt(world, stone));
		world.handHolder.SetHoldItem(new ItemPackageEntry(Item.darkIronPickaxe.id, 1, 250));
		int pickaxe = DigFrames(world, stone, 600);
		// A dark iron pickaxe is six times a bare dig without the third.
		Assert.InRange(pickaxe, 1, bare * 0.33f / 6 + 3);

		// A block put into the dug cell at once is dug afresh, not broken by the progress left.
		world.map.SetBlockType(stone.x + world.centerAxis.x, stone.y, stone.z + world.centerAxis.z, BlockType.Stone);
		world.blockRemover.Digging(stone);
		Assert.Equal(BlockType.Stone, TypeAt(world, stone));
	}

	[Fact]
	public void BedrockCannotBeDug()
	{
		World world = Enter();
		Vector3i bedrock = Below(world, 0);
		bedrock.y = 0;
		Assert.Equal(BlockType.BedRock, TypeAt(world, bedrock));
		TypeAtStart = BlockType.BedRock;
		Assert.Equal(-1, DigFrames(world, bedrock, 300));
		Assert.Equal(0f, GameSceneController.instance.diggingProgress.progress);
	}

	static int Swords(World world)
	{
		return System.Array.FindAll(world.toolPackage.toolEntrys, entry => entry.id == Item.woodSword.id).Length;
	}

	[Fact]
	public void DropsArePickedUpIntoThePackageOfTheirItem()
	{
		World world = Enter();
		int[] ids = { (int)BlockType.Dirt, (int)BlockType.Rose, 282, (int)BlockType.CraftingTable, Item.woodSword.id };
		foreach (int id in ids)
		{
			FallObjectController.instance.CreateFallObject(world.player.pos, id, 2, -1, false);
		}
		int[] before = { world.itemPackage.GetItemCount(ids[0]), world.flowerPackage.GetItemCount(ids[1]),
			world.foodPackage.GetItemCount(ids[2]), world.furnaturePackage.GetItemCount(ids[3]), Swords(world) };
		Run("wait 3");
		Assert.Equal(before[0] + 2, world.itemPackage.GetItemCount(ids[0]));
		Assert.Equal(before[1] + 2, world.flowerPackage.GetItemCount(ids[1]));
		Assert.Equal(before[2] + 2, world.foodPackage.GetItemCount(ids[2]));
		Assert.Equal(before[3] + 2, world.furnaturePackage.GetItemCount(ids[3]));
		// Swords do not stack: one slot each.
		Assert.Equal(before[4] + 2, Swords(world));
	}

	// The portal and the tutorials count ores, ripe crops and the building block in the item bag,
	// so these drops must be routed there.
	[Fact]
	public void OreCropAndBuildingDropsLandInTheItemBag()
	{
		World world = Enter();
		int[] ids = { Block.amethyst.GetDropItem(0), Block.darkIron.GetDropItem(0), Block.gold.GetDropItem(0), Block.magicCrystal.GetDropItem(0),
			Block.wheat.GetExtraDropItem(BlockWheat.MAX_META_DATA), Block.sugarbeet.GetExtraDropItem(BlockSugarbeet.MAX_META_DATA), (int)BlockType.New_Wood_23 };
		int[] before = System.Array.ConvertAll(ids, id => world.itemPackage.GetItemCount(id));
		foreach (int id in ids)
		{
			FallObjectController.instance.CreateFallObject(world.player.pos, id, 1, -1, false);
		}
		Run("wait 3");
		for (int i = 0; i < ids.Length; i++)
		{
			Assert.Equal(before[i] + 1, world.itemPackage.GetItemCount(ids[i]));
		}
	}

	// What the bag cannot take stays on the ground; an item of no other bag goes to the item bag,
	// and a full item bag keeps no flower out of the flower bag.
	[Fact]
	public void WhatDoesNotFitStaysOnTheGround()
	{
		World world = Enter();
		int seeds = world.itemPackage.AddItemIndex(12);
		int wood = world.itemPackage.AddItemIndex(161);
		int roses = world.flowerPackage.GetItemCount((int)BlockType.Rose);
		world.itemPackage.currentCapacity = System.Array.FindIndex(world.itemPackage.itemEntrys, 6, entry => entry.id < 0);
		FallObjectController.instance.CreateFallObject(world.player.pos, 12, 150, -1, false);
		FallObjectController.instance.CreateFallObject(world.player.pos, 161, 2, -1, false);
		FallObjectController.instance.CreateFallObject(world.player.pos, (int)BlockType.Rose, 2, -1, false);
		Run("wait 3");
		Assert.Equal(150, world.itemPackage.itemEntrys[seeds].count);
		Assert.Equal(5, Assert.Single(FallObjectController.instance.usingFallObjectBlocks.FindAll(f => f.itemID == 12)).amount);
		Assert.Equal(142, world.itemPackage.itemEntrys[wood].count);
		Assert.Equal(roses + 2, world.flowerPackage.GetItemCount((int)BlockType.Rose));
	}
}
