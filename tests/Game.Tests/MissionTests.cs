using UnityEngine;
using Xunit;

// Missions and pause: the pause button stops the game and lists the active missions; kills of the
// creatures a mission names complete it; a claim gives its bonus once and activates its children.
public class MissionTests : GameTest
{
	const string List = "GameUI/uiPause/itemScrollView";
	const string Hint = "GameUI/uiPlaying/btPause/objMissionHint";
	World world;

	void Enter()
	{
		// The texts, as the loading scene reads them.
		GlobalStringManager.Initialize();
		world = EnterWorld(1, 0, 5);
		SendHagsAway();
	}

	void Kill(AnimalType type, int count)
	{
		EntityLiving[] livings = new EntityLiving[count];
		for (int i = 0; i < count; i++)
		{
			livings[i] = AnimalCreator.instance.Create(new AnimalCreateRequest(type, world.player.pos + new Vector3(3, 0, 0), Quaternion.identity, 4, 0));
		}
		// A creature takes one hit a second, and one just taken back from the pool may still be in
		// the second of its last hit.
		Run("wait 1");
		foreach (EntityLiving living in livings)
		{
			for (int i = 0; i < 3 && living.GetHealth() > 0; i++)
			{
				living.OnDamage(DamageType.Entity, 1000);
				Run("frames 2");
				if (living.GetHealth() > 0)
				{
					Run("wait 1");
				}
			}
		}
		Assert.Equal(0f, livings[0].GetHealth());
	}

	static Mission Active(int id)
	{
		TopologyNode node = MissionController.instance.ActivedMission.Find(n => n.mission.id == id);
		return node == null ? null : node.mission;
	}

	// Level i at i experience, so the level tells the experience.
	void CountExperienceAsLevel()
	{
		world.player.skillManager.SetLevelUpExperience(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Range(0, SkillManager.MAX_LEVEL + 1)));
		world.player.skillManager.AddExperience(0);
	}

	[Fact]
	public void ThePauseListsTheMissionsAndAClaimGivesTheBonusAndTheNextMissions()
	{
		Enter();
		Run("click GameUI/uiPlaying/btPause");
		float time = TimeManager.instance.time;
		Run("wait 2");
		Assert.Equal(time, TimeManager.instance.time);
		string list = Run("show " + List).Replace("\r", "");
		Assert.Contains("item0\n    btComfirm [ui_bt_high]\n    description \"Defeat 3 hens.\"", list);
		Assert.Contains("imgBonusType [icon284]\n    txtExperience \"20\"\n    txtCoin \"5\"\n    txtProgress \"0/3\"", list);
		Run("click GameUI/uiPause/btClose", "wait 1");
		Assert.False(EngineHost.Find("GameUI/uiPause").activeSelf);
		Assert.True(TimeManager.instance.time > time);

		Kill(AnimalType.hen, 3);
		Run("wait 10");
		Assert.True(EngineHost.Find(Hint).activeInHierarchy);
		CountExperienceAsLevel();
		int level = world.player.skillManager.Level;
		int meat = world.itemPackage.GetItemCount(284);
		Run("click GameUI/uiPlaying/btPause");
		Assert.False(EngineHost.Find(Hint).activeInHierarchy);
		Assert.Contains("btComfirm [anniu1]", Run("show " + List + "/item0"));
		Run("click " + List + "/item0/btComfirm");
		Assert.Equal(meat + 5, world.itemPackage.GetItemCount(284));
		Assert.Equal(level + 20, world.player.skillManager.Level);
		list = Run("show " + List);
		Assert.DoesNotContain("hens", list);
		Assert.Contains("Defeat 3 hags.", list);
		Assert.Contains("Defeat 2 snowmen.", list);
	}

	[Fact]
	public void AChildStaysInactiveUntilItsParentIsClaimedAndCountsFromThen()
	{
		Enter();
		Kill(AnimalType.hen, 3);
		Kill(AnimalType.hag, 3);
		Assert.True(Active(0).IsCompleted);
		Assert.Null(Active(1));
		Active(0).OnFinish();
		Assert.Equal("0/3", Active(1).GetProgress());
		// The dragon waits for both of its parents.
		Kill(AnimalType.hag, 3);
		Active(1).OnFinish();
		Assert.Null(Active(3));
	}

	[Fact]
	public void AnIncompleteMissionCannotBeClaimedAndAClaimGivesOnce()
	{
		Enter();
		Kill(AnimalType.hen, 3);
		Active(0).OnFinish();
		Kill(AnimalType.hag, 2);
		int coins = GlobalData.coins;
		Run("click GameUI/uiPlaying/btPause", "click " + List + "/item0/btComfirm");
		Mission hags = Active(1);
		hags.OnFinish();
		Assert.Equal(coins, GlobalData.coins);
		Assert.Same(hags, Active(1));

		// Back to the game, whose time stands still while paused.
		Run("click GameUI/uiPause/btClose");
		Kill(AnimalType.hag, 1);
		Run("click GameUI/uiPlaying/btPause", "click " + List + "/item0/btComfirm");
		Assert.Equal(coins + 300, GlobalData.coins);
		hags.OnFinish();
		Assert.Equal(coins + 300, GlobalData.coins);
		Assert.Null(Active(1));
	}
}
