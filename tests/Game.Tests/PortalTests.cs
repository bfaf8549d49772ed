using UnityEngine;
using Xunit;

// Portals: a frame of eight portal blocks round a core, activated with an amethyst ore from the
// portal window, listed in each other's window, renamed, travelled between and destroyed.
public class PortalTests : GameTest
{
	const string Window = "GameUI/uiPortal";

	// Clears a flat stone floor round the player's feet and places a portal core two cells to the
	// side and four ahead with its frame, as the hand places blocks; returns the core's position.
	internal static Vector3i BuildPortal(World world, int side, bool complete = true)
	{
		Vector3i feet = Feet(world);
		Vector3i core = new Vector3i(feet.x + side, feet.y, feet.z + 4);
		for (int x = core.x - 2; x <= core.x + 2; x++)
		{
			for (int z = feet.z - 1; z <= core.z + 2; z++)
			{
				world.map.SetBlockType(x, feet.y - 1, z, BlockType.Stone);
				for (int y = feet.y; y < feet.y + 4; y++)
				{
					world.map.SetBlockType(x, y, z, BlockType.Air);
				}
			}
		}
		Place(world, BlockType.PortalBase, core.x, core.z);
		for (int x = -1; x <= 1; x++)
		{
			for (int z = -1; z <= 1; z++)
			{
				if ((x != 0 || z != 0) && (complete || x != 1 || z != 1))
				{
					Place(world, BlockType.Portal, core.x + x, core.z + z);
				}
			}
		}
		return core;
	}

	// A world entered as the game starts, with its texts loaded as the loading scene loads them.
	World Enter()
	{
		GlobalStringManager.Initialize();
		return EnterWorld(1, 0, 5);
	}

	static Vector3i Feet(World world)
	{
		Vector3 pos = world.player.pos;
		return new Vector3i(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), Mathf.FloorToInt(pos.z)) + world.centerAxis;
	}

	// Puts a block on the floor cell at x, z as a tap on the floor's top does.
	static void Place(World world, BlockType type, int x, int z)
	{
		Vector3i floor = new Vector3i(x, Feet(world).y - 1, z) - world.centerAxis;
		world.blockAdder.ChangeCurrentBlockType(type);
		Assert.True(world.blockAdder.AddBlockAt(world, new Vector3(floor.x + 0.5f, floor.y + 0.99f, floor.z + 0.5f)));
	}

	// Taps the top of the portal core, which opens its window.
	void TapCore(World world, Vector3i core)
	{
		Vector3i local = core - world.centerAxis;
		Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(local.x + 0.5f, local.y + 1f, local.z + 0.5f));
		Run("touch " + screen.x + " " + screen.y, "frames 1");
		Assert.True(EngineHost.Find(Window).activeInHierarchy);
	}

	static PortalInfo Info(World world, Vector3i core)
	{
		return world.portalController.GetPortalList(PortalType.Main).Find(p => p.key == core);
	}

	string Screen()
	{
		return Run("show " + Window).Replace("\r", "");
	}

	void AssertNoException()
	{
		Assert.Equal("", string.Join("\n", log.FindAll(l => (l.StartsWith("Exception") || l.StartsWith("Error")) && !l.Contains("AnimalBehavior"))));
	}

	[Fact]
	public void TwoBuiltPortalsListEachOtherAndTakeThePlayerAcross()
	{
		World world = Enter();
		int ores = world.itemPackage.GetItemCount(Item.amethystOre.id);
		Vector3i a = BuildPortal(world, -2);
		Vector3i b = BuildPortal(world, 2);

		TapCore(world, a);
		Run("click " + Window + "/portalState/imgPortalState", "type " + Window + "/portalState/inputField Home", "click " + Window + "/imgClose");
		Assert.True(Info(world, a).isActive);
		Assert.Equal(BlockType.PortalSpace, world.map.GetBlockType(a.x + 1, a.y + 2, a.z - 1));
		TapCore(world, b);
		Run("click " + Window + "/portalState/imgPortalState");
		Assert.Contains("portalName \"Home\"", Screen());
		Run("click " + Window + "/imgClose");
		Assert.Equal(ores - 2, world.itemPackage.GetItemCount(Item.amethystOre.id));

		TapCore(world, a);
		string screen = Screen();
		Assert.Contains("label \"Home\"", screen);
		Assert.Contains("portalName \"Portal2\"", screen);
		Run("click " + Window + "/portalList/PortalEntry(Clone)", "click " + Window + "/imgPortalEnter", "frames 2");
		Assert.False(EngineHost.Find(Window).activeInHierarchy);
		Vector3i feet = Feet(world);
		Assert.InRange(feet.x, b.x - 1, b.x + 1);
		Assert.InRange(feet.z, b.z - 1, b.z + 1);
		Assert.InRange(feet.y, b.y + 1, b.y + 2);
		AssertNoException();
	}

	[Fact]
	public void APortalIsRefusedWithoutTheOreOrAWholeFrameAndDestroyingItGivesTheOreBack()
	{
		World world = Enter();
		world.itemPackage.RemoveItem(Item.amethystOre.id, world.itemPackage.GetItemCount(Item.amethystOre.id));
		Vector3i a = BuildPortal(world, 0, false);
		TapCore(world, a);
		Run("click " + Window + "/portalState/imgPortalState");
		Assert.Contains("You need a diamond", Run("show GameUI/uiMessage"));
		world.itemPackage.AddItem(Item.amethystOre.id, 1, -1);
		Run("click " + Window + "/portalState/imgPortalState");
		Assert.Contains("The portal frame is not complete.", Run("show GameUI/uiMessage"));
		Assert.False(Info(world, a).isActive);
		Assert.Equal(BlockType.Air, world.map.GetBlockType(a.x, a.y + 1, a.z));

		Run("click " + Window + "/imgClose");
		Place(world, BlockType.Portal, a.x + 1, a.z + 1);
		TapCore(world, a);
		Run("click " + Window + "/portalState/imgPortalState");
		Assert.True(Info(world, a).isActive);
		Assert.Equal(0, world.itemPackage.GetItemCount(Item.amethystOre.id));
		Run("click " + Window + "/portalState/imgPortalState");
		Assert.False(Info(world, a).isActive);
		Assert.Equal(1, world.itemPackage.GetItemCount(Item.amethystOre.id));
		Assert.Equal(BlockType.Air, world.map.GetBlockType(a.x, a.y + 1, a.z));
		Assert.Equal(0, world.map.GetBlockMetaData(a.x + 1, a.y, a.z));

		// Breaking the core of an inactive portal leaves what stands above it.
		world.map.SetBlockType(a.x, a.y + 1, a.z, BlockType.Stone);
		world.blockRemover.RemoveBlockAt(a.x, a.y, a.z);
		Assert.Equal(BlockType.Stone, world.map.GetBlockType(a.x, a.y + 1, a.z));
		Assert.Null(Info(world, a));
		AssertNoException();
	}
}
