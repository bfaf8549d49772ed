using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The world's own file: the player, the packages with the quick bar, armour, mounts, portals, the
// shop and the missions come back after leaving to the title and after a restart; a new world
// starts fresh and a boss stage saves nothing.
public class SaveWorldTests : GameTest
{
	const int Seed = 4321;

	World Enter(int worldId, int frames = 5)
	{
		GlobalStringManager.Initialize();
		return EnterWorld(worldId, File.Exists(Path.Combine(SaveHelper.GetWorldPath(worldId), "world.txt")) ? 0 : Seed, frames);
	}

	// The pause screen's home button, then the interlude to the title.
	void Leave()
	{
		Run("click GameUI/uiPlaying/btPause", "click GameUI/uiPause/btHome");
		for (int i = 0; i < 300 && EngineHost.currentScene != Scenes.Main; i++)
		{
			EngineHost.Frame();
		}
		Assert.Equal(Scenes.Main, EngineHost.currentScene);
	}

	// A new run of the program on the same save folder: the engine and the game's statics anew.
	void Restart()
	{
		EngineHost.Reset();
		SaveHelper.Init();
		Scenes.Register();
		EntityPlayer.DeadNumber = 0;
		ItemPackage.IsSelected = 0;
	}

	// Place, look, health, food, deaths, the packages with the quick bar's links, armour, level,
	// skills and mounts, after leaving to the title and again after a restart.
	[Fact]
	public void ThePlayerComesBackAfterLeavingAndAfterARestart()
	{
		World world = Enter(10, 20);
		EntityPlayer player = world.player;
		Vector3 pos = player.pos;
		player.SetRotation(Quaternion.Euler(10, 70, 0));
		player.health = 13;
		player.hungerController.Reset(7, 1, 0);
		EntityPlayer.DeadNumber = 1;
		world.toolPackage.AddItem(256, 1);
		world.toolPackage.SwitchItem(2, 6);
		world.itemPackage.SwitchItem(0, 7);
		int linkedId = world.itemPackage.itemEntrys[7].id;
		world.foodPackage.currentCapacity = 40;
		world.itemPackage.AddItem(299, 1);
		player.armorManager.EquipArmor(1, world.itemPackage.itemEntrys[world.itemPackage.AddItemIndex(299)]);
		world.tamedEntityManager.entitiesCanBeTamed[0].summoningFavorability = 42;
		world.tamedEntityManager.selectedEntity = 0;
		NewUIPlaying._instance.SetSelect(2, false);
		GlobalData.coins = 280;
		SkillManager skills = player.skillManager;
		skills.AddExperience(215);
		Assert.True(skills.LevelUpSkill(skills.skillTree.passiveSkills[4]));
		Assert.True(skills.LevelUpSkill(skills.skillTree.combatSkills.routes[1][0]));

		for (int run = 0; run < 2; run++)
		{
			Leave();
			// Coins earned in the world are saved with it.
			Assert.Contains("coins=280", File.ReadAllText(Path.Combine(SaveHelper.savePath, "globaldata.txt")));
			if (run == 1)
			{
				Restart();
			}
			world = Enter(10, 0);
			player = world.player;
			Assert.True((player.pos - pos).magnitude < 0.01f, player.pos + " " + pos);
			Assert.Equal(70f, player.GetRotation().eulerAngles.y, 1);
			Assert.Equal(13f, player.health);
			Assert.Equal(7, player.hungerController.foodLevel);
			Assert.Equal(1, EntityPlayer.DeadNumber);
			Assert.Same(world.toolPackage.toolEntrys[6], world.itemPackage.itemEntrys[2]);
			Assert.Equal(256, world.itemPackage.itemEntrys[2].id);
			Assert.Same(world.itemPackage.itemEntrys[7], world.itemPackage.itemEntrys[0]);
			Assert.Equal(140, world.itemPackage.GetItemCount(linkedId));
			Assert.Equal(40, world.foodPackage.currentCapacity);
			Assert.Equal(299, player.armorManager.GetItemId(1));
			Assert.Equal(3, player.armorManager.GetTotalArmorDefense());
			Assert.Equal(0, world.itemPackage.GetItemCount(299));
			Assert.Equal(42f, world.tamedEntityManager.entitiesCanBeTamed[0].summoningFavorability);
			Assert.Equal(0, world.tamedEntityManager.selectedEntity);
			skills = player.skillManager;
			Assert.Equal("6 215 4", skills.Level + " " + skills.experience + " " + skills.SkillPoints);
			Assert.Equal(1.1f, skills.PickaxeSpeedUp, 3);
			Assert.Equal(1, skills.skillTree.combatSkills.selected);
			Assert.Equal(ProjectileType.IceLance, skills.magicType);
			// The quick bar shows the sword, in the hand.
			Assert.Equal("icon256", EngineHost.Find("GameUI/uiPlaying/shortPackage/item2/imgBt").GetComponent<UISprite>().spriteName);
			Assert.Equal(256, world.handHolder.currentHoldItemId);
		}
	}

	[Fact]
	public void PortalsTheShopAndTheMissionsComeBack()
	{
		World world = Enter(10);
		world.portalController.Register(new Vector3i(3, 60, 4));
		world.portalController.Register(new Vector3i(20, 61, -7));
		List<PortalInfo> portals = world.portalController.GetPortalList(PortalType.NormalPortal);
		portals[1].isActive = true;
		portals[1].name.Length = 0;
		portals[1].name.Append("Home, sweet home");
		GlobalData.coins = GlobalData.gems = 100000;
		Assert.True(world.shop.BuyFromShop(world.player, 3));
		int offer = world.shop.sales[5].itemID;
		MissionController missions = MissionController.instance;
		for (int i = 0; i < 3; i++)
		{
			missions.killCounter.AddKillCount(0);
		}
		missions.ActivedMission[0].mission.OnFinish();
		missions.killCounter.AddKillCount(6);

		Leave();
		Restart();
		world = Enter(10);
		portals = world.portalController.GetPortalList(PortalType.NormalPortal);
		Assert.Equal(2, portals.Count);
		Assert.Equal("Portal1", portals[0].name.ToString());
		Assert.False(portals[0].isActive);
		Assert.Equal("Home, sweet home", portals[1].name.ToString());
		Assert.True(portals[1].isActive);
		Assert.True(portals[1].key == new Vector3i(20, 61, -7));
		world.portalController.Register(new Vector3i(0, 70, 0));
		Assert.Equal("Portal3", portals[2].name.ToString());
		Assert.True(world.shop.sales[3].isSoldOut);
		Assert.Equal(offer, world.shop.sales[5].itemID);
		missions = MissionController.instance;
		Assert.Equal(new int[] { 1, 2 }, missions.ActivedMission.ConvertAll(n => n.mission.id));
		Assert.Equal("1/3", missions.ActivedMission[0].mission.GetProgress());
		Assert.True(missions.MissionNodes[0].mission.isFinished);
	}

	// A new world starts fresh after another was left dead on its third death, the dead player
	// comes back to the death screen, and a boss stage saves nothing.
	[Fact]
	public void ANewWorldStartsFreshADeadPlayerStaysDeadAndABossStageSavesNothing()
	{
		World world = Enter(10);
		EntityPlayer.DeadNumber = 2;
		world.portalController.Register(new Vector3i(3, 60, 4));
		world.itemPackage.RemoveItem(129, 140);
		world.player.OnDamage(DamageType.Entity, 100);
		Run("frames 2", "click GameUI/uiDead/BtMenu");
		for (int i = 0; i < 300 && EngineHost.currentScene != Scenes.Main; i++)
		{
			EngineHost.Frame();
		}

		world = Enter(11);
		Assert.Equal(20f, world.player.health);
		Assert.Equal(0, EntityPlayer.DeadNumber);
		Assert.Empty(world.portalController.GetPortalList(PortalType.NormalPortal));
		Assert.Equal(140, world.itemPackage.GetItemCount(129));
		string save = Path.Combine(SaveHelper.GetWorldPath(11), "save.txt");
		world.isInBossStage = true;
		Run("call World OnApplicationPause true");
		Assert.False(File.Exists(save));
		world.isInBossStage = false;
		Run("call World OnApplicationPause true");
		Assert.True(File.Exists(save));
		Leave();

		world = Enter(10, 2);
		Assert.True(world.player.IsDead);
		Assert.Equal(3, EntityPlayer.DeadNumber);
		Assert.True(EngineHost.Find("GameUI/uiDead").activeInHierarchy);
		Assert.True(EngineHost.Find("GameUI/uiDead/BtMenu").activeInHierarchy);
	}
}
