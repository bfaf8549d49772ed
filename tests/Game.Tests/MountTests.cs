using UnityEngine;
using Xunit;

// Mounts: a horse fed its food is tamed, a tap mounts it and the stick rides it, the HUD button
// dismounts; the mount tab unlocks a mount at its level step or for coins, feeding raises its
// summoning favour and the HUD button summons it once the favour is reached.
public class MountTests : GameTest
{
	const string Tab = "GameUI/uiPackage/uiTabMount";
	const string HorseSlot = "4";
	World world;

	// Enters a world and clears a flat stone field around the player, who looks a little down.
	void Enter()
	{
		// This test's own global save (no mount unlocked, no money) and the strings, as the loading
		// scene reads them.
		GlobalDataFile.Init();
		GlobalStringManager.Initialize();
		world = EnterWorld(1, 0, 5);
		SendHagsAway();
		FlatField(world);
		world.player.SetRotation(Quaternion.Euler(20, 0, 0));
		Run("frames 5");
	}

	// A horse standing still two and a half blocks ahead.
	EntityLiving Horse()
	{
		EntityLiving horse = AnimalCreator.instance.Create(new AnimalCreateRequest(AnimalType.horse, world.player.pos + new Vector3(0, 0, 2.5f), Quaternion.identity, 10, 0));
		horse.StopAllAction(true);
		return horse;
	}

	// Holds count of id from quick-bar slot 0 and taps ahead that many times, as fast as feeding
	// allows.
	void Feed(int id, int taps)
	{
		world.itemPackage.itemEntrys[0] = new ItemPackageEntry(id, 10);
		world.itemPackage.AddItemCount(id, 10);
		Run("hold GameUI/uiPlaying/shortPackage/item0", "release");
		for (int i = 0; i < taps; i++)
		{
			Run("touch 640 360", "wait 0.6");
		}
	}

	void AssertNoException()
	{
		Assert.Equal("", string.Join("\n", log.FindAll(l => (l.StartsWith("Exception") || l.StartsWith("Error")) && !l.Contains("AnimalBehavior"))));
	}

	static bool Active(string path)
	{
		return EngineHost.Find(path).activeInHierarchy;
	}

	void OpenMount(int page)
	{
		Run("click GameUI/uiPlaying/btPackage", "click GameUI/uiPackage/uiTabHolder/tabMounts", "click " + Tab + "/pages/page" + page);
	}

	[Fact]
	public void FeedingAHorseItsFoodTamesIt()
	{
		Enter();
		EntityLiving horse = Horse();
		Feed(Item.orange.id, 2);
		Assert.False(horse.isTamed);
		// Each feed takes one orange.
		Assert.Equal(8, world.itemPackage.itemEntrys[0].count);
		Feed(Item.orange.id, 4);
		Assert.True(horse.isTamed);
		Assert.True(horse.saddle.enabled);
		Assert.True(world.tamedEntityManager.IsEntityTamed(horse.entityID));
		Assert.True(GlobalData.mountUnlockArray[int.Parse(HorseSlot)]);
		Assert.Equal(10f, horse.GetHealth());
		AssertNoException();
	}

	[Fact]
	public void OtherFoodDoesNotTameAHorse()
	{
		Enter();
		EntityLiving horse = Horse();
		Feed(Item.bread.id, 6);
		Assert.False(horse.isTamed);
		Assert.False(horse.IsFriendly());
		Assert.Equal(10f, horse.GetHealth());
		Assert.False(GlobalData.mountUnlockArray[int.Parse(HorseSlot)]);
	}

	[Fact]
	public void ATappedTamedHorseIsRiddenWithTheStickAndLeftWithTheButton()
	{
		Enter();
		EntityLiving horse = Horse();
		Feed(Item.orange.id, 6);
		world.itemPackage.itemEntrys[1] = ItemPackageEntry.emptyPackageEntry;
		Run("hold GameUI/uiPlaying/shortPackage/item1", "release", "touch 640 360");
		Assert.True(world.player.isRiding);
		Assert.True(horse.isRiding);
		Assert.Contains("imgDismount", Run("show GameUI/uiPlaying/objBtMount"));

		Vector3 start = world.player.pos;
		Run("stick 0 100", "wait 1", "stick 0 0");
		// Faster than the player walks (4.3 a second).
		Assert.True(world.player.pos.z - start.z > 6, "rode " + (world.player.pos.z - start.z));
		Assert.Equal(world.player.pos, horse.pos);
		world.player.SetRotation(Quaternion.Euler(20, 90, 0));
		Run("wait 2");
		Assert.Equal(90f, horse.transform.eulerAngles.y, 0);

		Run("click GameUI/uiPlaying/objBtMount", "frames 2");
		Assert.False(world.player.isRiding);
		Assert.False(horse.isRiding);
		Assert.Contains("imgSummon", Run("show GameUI/uiPlaying/objBtMount"));
		AssertNoException();
	}

	[Fact]
	public void AMountUnlockedAtItsLevelStepIsFedThenSummonedBesideThePlayer()
	{
		Enter();
		int[] table = new int[SkillManager.MAX_LEVEL + 1];
		for (int i = 0; i < table.Length; i++)
		{
			table[i] = i * 10;
		}
		world.player.skillManager.SetLevelUpExperience(table);
		world.player.skillManager.AddExperience(100);
		GlobalData.coins = 0;
		Run("frames 1");
		OpenMount(2);
		Assert.True(Active(Tab + "/lockedGroup"));
		Run("click " + Tab + "/lockedGroup/btBuy");
		Assert.True(Active(Tab + "/unlockedGroup"));
		Assert.False(Active("GameUI/uiPurchaseComfirmation"));
		Assert.True(GlobalData.mountUnlockArray[2]);

		// Roast meat: 20 favour, digested in four seconds; the mount needs 20 to come.
		int meat = world.foodPackage.GetItemCount(284);
		Run("click " + Tab + "/unlockedGroup/imgSummonBack", "click " + Tab + "/unlockedGroup/imgFeedItem");
		Run("click " + Tab + "/ojDialogFeedList/feedItemList/MountFeedEntry(Clone)/imgBt");
		Assert.Equal(meat - 1, world.foodPackage.GetItemCount(284));
		Assert.Contains("txtFeedCount \"1\"", Run("show " + Tab + "/unlockedGroup"));
		Run("wait 4.5");
		Assert.Equal(20f, world.tamedEntityManager.entitiesCanBeTamed[2].summoningFavorability);
		Assert.Contains("uiSummoningFavorability [favor]", Run("show " + Tab + "/unlockedGroup"));

		Run("click GameUI/uiPackage/imgClose", "click GameUI/uiPlaying/objBtMount", "frames 2");
		Assert.Single(AnimalCreator.instance.usingEntityTable[(int)AnimalType.animal4]);
		EntityLiving mount = AnimalCreator.instance.usingEntityTable[(int)AnimalType.animal4][0];
		Assert.True(mount.isTamed);
		Assert.InRange(Vector3.Distance(mount.pos, world.player.pos), 1.5f, 2.5f);
		Assert.Equal(10f, world.tamedEntityManager.entitiesCanBeTamed[2].summoningFavorability);
		AssertNoException();
	}

	[Fact]
	public void AMountIsBoughtWithCoinsOnlyWhenThereAreEnough()
	{
		Enter();
		GlobalData.coins = 799;
		OpenMount(1);
		Run("click " + Tab + "/lockedGroup/btBuy", "click GameUI/uiPurchaseComfirmation/btConfirm");
		Assert.True(Active(Tab + "/lockedGroup"));
		Assert.Equal(799, GlobalData.coins);
		Assert.False(world.tamedEntityManager.entitiesCanBeTamed[1].isUnlocked);

		GlobalData.coins = 800;
		Run("click " + Tab + "/lockedGroup/btBuy", "click GameUI/uiPurchaseComfirmation/btConfirm");
		Assert.True(Active(Tab + "/unlockedGroup"));
		Assert.Equal(0, GlobalData.coins);
		Assert.True(GlobalData.mountUnlockArray[1]);
	}

	[Fact]
	public void SummonIsRefusedBelowTheFavour()
	{
		Enter();
		GlobalData.coins = 800;
		OpenMount(1);
		Run("click " + Tab + "/lockedGroup/btBuy", "click GameUI/uiPurchaseComfirmation/btConfirm", "click " + Tab + "/unlockedGroup/imgSummonBack");
		Assert.Equal(1, world.tamedEntityManager.selectedEntity);
		Run("click GameUI/uiPackage/imgClose", "click GameUI/uiPlaying/objBtMount", "frames 2");
		Assert.Empty(AnimalCreator.instance.usingEntityTable[(int)AnimalType.animal3]);
		Assert.Equal(0f, world.tamedEntityManager.entitiesCanBeTamed[1].summoningFavorability);
	}
}
