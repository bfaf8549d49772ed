using UnityEngine;
using Xunit;

// Tutorial 4, the portal: the ring and the core built on the marked cells, the portal opened and
// activated, the way to the old portal, then the old portal's window and its dungeon tab.
public class TutorialPortalTests : TutorialJobTest
{
	const string Window = "GameUI/uiPortal";

	// From the start to the ring's step, with the ring's blocks in hand.
	void ToRing()
	{
		EnterTutorial(4);
		Tap("ShowMessage");
		Do("ShowTarget");
		Tap("ShowMessage");
		Do("ShowTarget");
		Tap("ShowMessage");
		Do("MoveToTarget", "wait 1.1", "stick 0 100", "wait 1", "stick 0 0");
		Do("ShowTarget");
		Do("SelectItem", Slot(250), "release");
		Assert.Equal("PortalComplete", Step);
	}

	[Fact]
	public void APortalIsBuiltActivatedAndTravelledThrough()
	{
		ToRing();
		for (int x = 69; x <= 71; x++)
		{
			for (int z = 81; z >= 79; z--)
			{
				if (x != 70 || z != 80)
				{
					Aim(x, z);
					Run("touch 640 360");
				}
			}
		}
		Do("PortalComplete");
		Do("SelectItem", Slot(248), "release");
		// Up on the ring, over the centre.
		world.player.pos = new Vector3(70.5f, 34f, 79.5f);
		Run("frames 2");
		Aim(70, 80);
		Do("PortalCoreComplete", "touch 640 360");
		Tap("ShowMessage");
		Do("ShowTarget");
		Do("OpenPortal", "touch 640 360");
		Tap("ShowMessage");
		Do("ActivePortal", "click " + Window + "/portalState/imgPortalState");
		Do("PortalSelect", "click " + Window + "/portalList/PortalEntry(Clone)");
		Do("PortalTransport", "click " + Window + "/imgPortalEnter");
		Assert.True(world.portalController.GetPortalList(PortalType.Main)[1].isActive);
		Do("ShowTarget");
		Do("ShowTarget");
		Do("ShowTarget");
		Tap("ShowMessage");
		Do("ShowTarget");
		Do("OpenPortal", "touch 640 360");
		Do("OpenDungeon", "click " + Window + "/dungeonBackground");
		Tap("ShowMessage");
		Do("UnlockPortal");
		Assert.Equal("end", Step);
		AssertNoException();
	}

	[Fact]
	public void APortalBlockOutsideTheMarkedCellsIsRefused()
	{
		ToRing();
		Aim(73, 80);
		Run("touch 640 360", "frames 2");
		Assert.Equal(BlockType.Air, world.map.GetBlockType(73, 33, 80));
		Assert.Equal(8, world.itemPackage.GetItemCount(250));
		Assert.Contains("wrong place", Run("show GameUI/uiMessage"));
		Assert.Equal("PortalComplete", Step);
	}
}
