using System.Globalization;
using UnityEngine;
using Xunit;

// Using what is held: placing blocks by their rules, the bucket, eating, and dropping a stack from
// the quick bar.
public class PlayUseTests : GameTest
{
	const string Slot = "GameUI/uiPlaying/shortPackage/item";

	World Enter()
	{
		return EnterWorld(1, 0, 5);
	}

	// Puts count of id in quick-bar slot index of the item package.
	static ItemPackageEntry Give(World world, int index, int id, int count)
	{
		ItemPackageEntry entry = new ItemPackageEntry(id, count);
		world.itemPackage.itemEntrys[index] = entry;
		world.itemPackage.AddItemCount(id, count);
		return entry;
	}

	// Selects a quick-bar slot as a short press does.
	void Select(int index)
	{
		Run("hold " + Slot + index, "release");
	}

	// The cell the player looks at, two cells ahead at eye level, made of type with air between.
	static Vector3i Ahead(World world, BlockType type)
	{
		Vector3 eye = world.player.trCamera.position;
		Vector3i local = new Vector3i(Mathf.FloorToInt(eye.x), Mathf.FloorToInt(eye.y), Mathf.FloorToInt(eye.z));
		Vector3i at = local + world.centerAxis;
		world.map.SetBlockType(at.x, at.y, at.z + 1, BlockType.Air);
		world.map.SetBlockType(at.x, at.y, at.z + 2, type);
		return new Vector3i(at.x, at.y, at.z + 2);
	}

	static BlockType TypeAt(World world, int x, int y, int z)
	{
		return world.map.GetBlockType(x, y, z);
	}

	void AssertNoException()
	{
		Assert.Equal("", string.Join("\n", log.FindAll(l => (l.StartsWith("Exception") || l.StartsWith("Error")) && !l.Contains("AnimalBehavior"))));
	}

	[Fact]
	public void TapPlacesTheSelectedBlockOnTheFace()
	{
		World world = Enter();
		ItemPackageEntry stone = Give(world, 0, (int)BlockType.Stone, 5);
		int total = world.itemPackage.GetItemCount((int)BlockType.Stone);
		Select(0);
		Vector3i wall = Ahead(world, BlockType.Stone);
		Run("touch 640 360", "frames 2");
		Assert.Equal(BlockType.Stone, TypeAt(world, wall.x, wall.y, wall.z - 1));
		Assert.Equal(4, stone.count);
		Assert.Equal(total - 1, world.itemPackage.GetItemCount((int)BlockType.Stone));
		AssertNoException();
	}

	[Fact]
	public void BucketTakesWaterAndPoursItAgain()
	{
		World world = Enter();
		Give(world, 0, Item.emptyBucket.id, 1);
		Select(0);
		Vector3i water = Ahead(world, BlockType.Water);
		Run("touch 640 360");
		Assert.Equal(BlockType.Air, TypeAt(world, water.x, water.y, water.z));
		Assert.Equal(Item.waterBucket.id, world.handHolder.currentHoldItemId);
		Vector3i wall = Ahead(world, BlockType.Stone);
		Run("touch 640 360");
		Assert.Equal(BlockType.WaterStill, TypeAt(world, wall.x, wall.y, wall.z - 1));
		Assert.Equal(Item.emptyBucket.id, world.handHolder.currentHoldItemId);
		Run("wait 2");
		// The poured water has spread to a cell beside or below it.
		Assert.True(TypeAt(world, wall.x, wall.y - 1, wall.z - 1) != BlockType.Air || TypeAt(world, wall.x - 1, wall.y, wall.z - 1) != BlockType.Air || TypeAt(world, wall.x + 1, wall.y, wall.z - 1) != BlockType.Air);
		AssertNoException();
	}

	[Fact]
	public void HoldingFoodEatsItWhenTheAnimationEnds()
	{
		World world = Enter();
		ItemPackageEntry bread = Give(world, 1, Item.bread.id, 3);
		world.player.hungerController.foodLevel = 4;
		Select(1);
		Run("hold 640 360", "wait 0.5");
		Assert.Equal(4, world.player.hungerController.foodLevel);
		Run("wait 1.5", "release");
		Assert.True(world.player.hungerController.foodLevel > 4);
		Assert.Equal(2, bread.count);
		AssertNoException();
	}

	[Fact]
	public void FoodAndMountTablesKeepTheirDecimalsUnderACommaLocale()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			World world = Enter();
			// The mount table is read as the world starts: a favour loss of 0.1 a metre.
			Assert.Equal(0.1f, world.tamedEntityManager.entitiesCanBeTamed[0].summoningFavorDecPerMeter, 3);
			// Read again, as the interlude reads it the first time through.
			ItemFileReader.SetItemBasic();
			Give(world, 1, Item.orange.id, 3);
			world.player.hungerController.Reset(16, 0f, 0f);
			Select(1);
			Run("hold 640 360", "wait 2", "release");
			// An orange gives food 4 at saturation 2.4: 4 * 2.4 * 2.
			Assert.Equal(19.2f, world.player.hungerController.saturationLevel, 3);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void HoldingASlotDropsItsStack()
	{
		World world = Enter();
		ItemPackageEntry dirt = Give(world, 2, (int)BlockType.Dirt, 7);
		int before = world.itemPackage.GetItemCount((int)BlockType.Dirt);
		Run("hold " + Slot + "2", "wait 1");
		Assert.Equal(7, dirt.count);
		Run("wait 1.5", "release");
		Assert.Same(ItemPackageEntry.emptyPackageEntry, world.itemPackage.itemEntrys[2]);
		Assert.Equal(before - 7, world.itemPackage.GetItemCount((int)BlockType.Dirt));
		// The stack is thrown ahead of the player, not let fall at the feet, and is not picked up at
		// once.
		EntityFallObject drop = (EntityFallObject)System.Array.Find(Object.FindObjectsOfType(typeof(EntityFallObject)), o => ((EntityFallObject)o).gameObject.activeSelf);
		Assert.Equal(3f, drop.velocity.SetY(0).magnitude, 2);
		Run("wait 0.8");
		Assert.True(drop.gameObject.activeSelf);
		AssertNoException();
	}

	// A block of type at (x, y, z) high above the player, with the hand holding id; returns the
	// scene point of that block's centre.
	static Vector3 Spot(World world, int x, int y, int z, BlockType type, int id)
	{
		world.map.SetBlockType(x, y, z, type);
		world.handHolder.SetHoldItem(Give(world, 0, id, 10), true);
		return new Vector3(x - world.centerAxis.x + 0.5f, y + 0.5f, z - world.centerAxis.z + 0.5f);
	}

	[Fact]
	public void PlacingRules()
	{
		World world = Enter();
		Vector3i at = new Vector3i(Mathf.FloorToInt(world.player.pos.x), 110, Mathf.FloorToInt(world.player.pos.z)) + world.centerAxis;
		at.y = 110;
		Vector3 stone = Spot(world, at.x, at.y, at.z, BlockType.Stone, (int)BlockType.Torch);
		// A torch hangs on a side (facing it) and stands on top, never under a block.
		world.AddBlockAt(stone + new Vector3(0.495f, 0, 0));
		Assert.Equal(BlockType.Torch, TypeAt(world, at.x + 1, at.y, at.z));
		Assert.Equal(4, world.map.GetBlockMetaData(at.x + 1, at.y, at.z));
		Assert.Equal(14, world.map.GetBlockLight(at.x + 2, at.y, at.z));
		world.AddBlockAt(stone + new Vector3(0, 0.495f, 0));
		Assert.Equal(5, world.map.GetBlockMetaData(at.x, at.y + 1, at.z));
		world.AddBlockAt(stone + new Vector3(0, -0.495f, 0));
		Assert.Equal(BlockType.Air, TypeAt(world, at.x, at.y - 1, at.z));
		Assert.Equal(8, world.itemPackage.GetItemCount((int)BlockType.Torch));
		// A ladder only on the sides: on the -z side it hangs on the block at +z.
		Vector3 ground = Spot(world, at.x + 3, at.y, at.z, BlockType.Stone, (int)BlockType.Ladder);
		world.AddBlockAt(ground + new Vector3(0, 0.495f, 0.1f));
		Assert.Equal(BlockType.Air, TypeAt(world, at.x + 3, at.y + 1, at.z));
		world.AddBlockAt(stone + new Vector3(0.1f, 0, -0.495f));
		Assert.Equal(BlockType.Ladder, TypeAt(world, at.x, at.y, at.z - 1));
		Assert.Equal(2, world.map.GetBlockMetaData(at.x, at.y, at.z - 1));
		// A sapling grows on grass, not on stone; a refused block stays in the package.
		Spot(world, at.x + 3, at.y, at.z, BlockType.Stone, (int)BlockType.Sapling);
		world.AddBlockAt(ground + new Vector3(0, 0.495f, 0));
		Assert.Equal(BlockType.Air, TypeAt(world, at.x + 3, at.y + 1, at.z));
		Assert.Equal(10, world.itemPackage.GetItemCount((int)BlockType.Sapling));
		world.map.SetBlockType(at.x + 3, at.y, at.z, BlockType.GrassLand);
		world.AddBlockAt(ground + new Vector3(0, 0.495f, 0));
		Assert.Equal(BlockType.Sapling, TypeAt(world, at.x + 3, at.y + 1, at.z));
		Assert.Equal(9, world.itemPackage.GetItemCount((int)BlockType.Sapling));
		// A solid block may not fill the player's own cell.
		Vector3 feet = world.player.pos;
		Spot(world, at.x, at.y, at.z, BlockType.Stone, (int)BlockType.Stone);
		world.AddBlockAt(new Vector3(feet.x, Mathf.Floor(feet.y) - 0.005f, feet.z));
		Assert.Equal(BlockType.Air, TypeAt(world, Mathf.FloorToInt(feet.x) + world.centerAxis.x, Mathf.FloorToInt(feet.y), Mathf.FloorToInt(feet.z) + world.centerAxis.z));
		AssertNoException();
	}
}
