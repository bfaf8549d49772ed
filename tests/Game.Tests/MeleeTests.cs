using UnityEngine;
using Xunit;

// The player's melee: a tap on a creature hits it with the hand's damage once a second; enough
// hits kill it, it drops its loot, the kill is counted and the player gains experience.
public class MeleeTests : GameTest
{
	World world;

	// Enters a world on a flat stone field and spawns a creature of the scene's kind there.
	EntityLiving Enter(AnimalType type)
	{
		world = EnterWorld(1);
		SendHagsAway();
		FlatField(world);
		Run("wait 1");
		return AnimalCreator.instance.Create(new AnimalCreateRequest(type, world.player.pos + new Vector3(0, 0, 2), Quaternion.identity, 4, 0));
	}

	// The player catches up with the creature (it stands three and a half blocks ahead) and taps it on the screen.
	void Hit(EntityLiving creature)
	{
		Vector3 ahead = world.player.trCamera.forward;
		ahead.y = 0;
		creature.pos = world.player.pos + ahead.normalized * 3.5f;
		creature.RefreshAABB();
		Vector3 screen = Camera.main.WorldToScreenPoint(creature.pos + Vector3.up * creature.Height / 2);
		Run("touch " + screen.x + " " + screen.y);
	}

	[Fact]
	public void HitsKillAHenThatDropsItsLootCountsTheKillAndGivesExperience()
	{
		// The achievements, as the loading scene reads them.
		AchievementFileReader.SetAchievementAttribute();
		EntityLiving hen = Enter(AnimalType.hen);
		world.player.skillManager.SetLevelUpExperience(new int[] { 0, 3, 100 });
		int kills = MissionController.instance.killCounter.GetKillCount(hen.livingID);
		int meat = world.foodPackage.GetItemCount(284);
		Achievement hunter = GlobalData.achievementManager.achievementArray[1];
		int hunted = hunter.count;
		Hit(hen);
		Assert.Equal(hen.maxHealth - 1, hen.GetHealth());
		for (int i = 1; i < hen.maxHealth; i++)
		{
			Run("wait 1");
			Hit(hen);
		}
		Assert.Equal(0f, hen.GetHealth());
		Assert.Equal(kills + 1, MissionController.instance.killCounter.GetKillCount(hen.livingID));
		Assert.Equal(hunted + 1, hunter.count);
		Run("wait 4");
		Assert.False(hen.gameObject.activeSelf);
		// The player walks to the meat on the ground and picks it up.
		Vector3 loot = FallObjectController.instance.GetTargetPosition(284);
		Assert.NotEqual(Vector3.zero, loot);
		world.player.pos = loot;
		Run("wait 1");
		Assert.Equal(meat + 1, world.foodPackage.GetItemCount(284));
		Assert.Equal(1, world.player.skillManager.Level);
		Run("frames 1");
		Assert.Equal("1", world.player.uiPlayerStatus.expValue.text);
		Assert.Equal("", string.Join("\n", log.FindAll(line => line.StartsWith("Exception") || line.StartsWith("Error"))));
	}

	[Fact]
	public void ASecondHitWithinASecondIsIgnoredAndArmourLessensHits()
	{
		EntityLiving hag = Enter(AnimalType.hag);
		// Its magic waits (projectiles are not this part's).
		hag.bevInputData.lastAttackTime = TimeManager.instance.time;
		float health = hag.GetHealth();
		Hit(hag);
		Run("frames 10");
		Hit(hag);
		// The hag's defence 5 of 25 leaves four fifths of the bare hand's 1.
		Assert.Equal(health - 0.8f, hag.GetHealth(), 3);
		Run("wait 1");
		Hit(hag);
		Assert.Equal(health - 1.6f, hag.GetHealth(), 3);
	}
}
