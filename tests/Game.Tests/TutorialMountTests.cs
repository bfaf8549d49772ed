using UnityEngine;
using Xunit;

// Tutorial 5, the mount: the horse fed and tamed, ridden and left, the mounts tab, feeding for
// favour and the summon.
public class TutorialMountTests : TutorialJobTest
{
	const string Tab = "GameUI/uiPackage/uiTabMount";

	// From the start to the choice of the mount to summon.
	void ToSummoning()
	{
		EnterTutorial(5);
		Do("ShowMount");
		Tap("ShowMessage");
		Do("MoveToMount", "wait 1.1", "stick 0 100", "wait 4", "stick 0 0");
		Do("ShowMount");
		Do("SelectItem", "hold GameUI/uiPlaying/shortPackage/item0", "release");
		Do("Feed", "touch 640 360");
		// Taming is a roll: the horse is fed until it takes.
		for (int i = 0; i < 5 && Step == "Tame"; i++)
		{
			Run("wait 0.6", "touch 640 360", "frames 1");
		}
		Assert.True(Manager.IsTamed);
		Tap("ShowMessage");
		Do("Mount", "touch 640 360");
		Do("MoveAround", "stick 0 -100", "wait 4.5", "stick 0 0");
		Do("Dismount", "click GameUI/uiPlaying/objBtMount");
		Tap("ShowMessage");
		Do("OpenPackage", "click GameUI/uiPlaying/btPackage");
		Do("OpenMount", "click GameUI/uiPackage/uiTabHolder/tabMounts");
		Do("SelectMount", "click " + Tab + "/pages/page4");
		Tap("SummoningFavor");
		Tap("ShowMessage");
		Do("UIFeed", "click " + Tab + "/unlockedGroup/imgFeedItem");
		Do("SelectFeed", "click " + Tab + "/ojDialogFeedList/feedItemList/MountFeedEntry(Clone)/imgBt");
		Tap("FeedWait");
		Do("SelectMount", "click " + Tab + "/pages/page7");
	}

	[Fact]
	public void TheHorseIsTamedRiddenAndAMountSummoned()
	{
		ToSummoning();
		Do("SelectSummoning", "click " + Tab + "/unlockedGroup/imgSummonBack");
		Do("ClosePackage", "click GameUI/uiPackage/imgClose");
		Do("Summon", "click GameUI/uiPlaying/objBtMount");
		Assert.True(Manager.entitySummoned.isTamed);
		Do("ShowSummoned");
		Tap("ShowMessage");
		Assert.Equal("end", Step);
		Run("wait 2.5");
		Assert.True(Manager.quitMenu.activeSelf);
		AssertNoException();
	}

	[Fact]
	public void ChoosingTheHorseWhereTheStepAsksTheUnicornDoesNotEndIt()
	{
		ToSummoning();
		Run("click " + Tab + "/pages/page4", "click " + Tab + "/unlockedGroup/imgSummonBack", "frames 5");
		Assert.Equal(4, world.tamedEntityManager.selectedEntity);
		Assert.Equal("SelectSummoning", Step);
	}
}
