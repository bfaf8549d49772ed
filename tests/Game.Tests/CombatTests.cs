/*
 * Drives combat through Run commands against a prepared scene. Enter must come first: it sets the
 * shared world and feet, flattens the ground around the player and clears the world's creatures,
 * so later positions are fixed offsets from feet. Hold selects an item from quick-bar slot 0,
 * Target spawns a still creature ahead and Aim turns the camera onto it. Learn writes the skill
 * tree directly, and Flying lists the projectiles in flight, from which shots fired and recycled
 * are read.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Combat: the bow shoots arrows while it has them, the wand shoots the learned magic for mana with a
// cool-down, a heal gain restores health, a hag's magic hurts the player, and the buffs that the
// fire and ice magic leave on creatures.
public class CombatTests : GameTest
{
	const string Slot = "GameUI/uiPlaying/shortPackage/item";
	/// <summary>
	/// Set by Enter, which every test calls first; feet ends as the centre of the player's cell on
	/// the cleared floor.
	/// </summary>
	World world;
	Vector3 feet;

	// Enters a world and clears a flat stone field around the player.
	void Enter()
	{
		GlobalStringManager.Initialize();
		world = EnterWorld(1);
		SendHagsAway();
		feet = world.player.pos;
		// Stone one cell below the feet and air for five cells up, over 25 by 25 columns: with x0
		// 3, y0 10, z0 -5 the stone lies at y 9 for x -9..15 and z -17..7, then offset by
		// centerAxis into map coordinates.
		int x0 = Mathf.FloorToInt(feet.x), y0 = Mathf.FloorToInt(feet.y), z0 = Mathf.FloorToInt(feet.z);
		for (int x = x0 - 12; x <= x0 + 12; x++)
		{
			for (int z = z0 - 12; z <= z0 + 12; z++)
			{
				for (int y = y0 - 1; y <= y0 + 4; y++)
				{
					world.map.SetBlockType(x + world.centerAxis.x, y + world.centerAxis.y, z + world.centerAxis.z, y == y0 - 1 ? BlockType.Stone : BlockType.Air);
				}
			}
		}
		feet = new Vector3(x0 + 0.5f, y0, z0 + 0.5f);
		world.player.pos = feet;
		// By day, with none of the world's own creatures about.
		TimeManager.instance.time = DayNightCycleController.instance.dayLength * 0.25f;
		AnimalCreator.instance.RecycleAllUnused();
		Run("wait 1");
	}

	// Holds item id from quick-bar slot 0, selected as a short press does.
	void Hold(int id)
	{
		world.itemPackage.itemEntrys[0] = new ItemPackageEntry(id, 1);
		Run("hold " + Slot + "0", "release");
		Assert.Equal(id, world.handHolder.currentHoldItemId);
	}

	// A still creature dz blocks ahead that the player looks at.
	EntityLiving Target(AnimalType type, float dz)
	{
		EntityLiving entity = AnimalCreator.instance.Create(new AnimalCreateRequest(type, feet + new Vector3(0, 0, dz), Quaternion.identity, 10, 0));
		entity.StopAllAction();
		entity.RefreshAABB();
		Aim(entity);
		return entity;
	}

	void Aim(EntityLiving entity)
	{
		Vector3 eye = world.player.trCamera.position;
		// Points the camera from the eye at half the creature's height above its position.
		world.player.SetRotation(Quaternion.LookRotation(entity.pos + Vector3.up * entity.Height * 0.5f - eye));
	}

	// The learned route: its attack magic and gain magic at level 1.
	void Learn(int route, ProjectileType magic, GainType gain)
	{
		SkillManager skills = world.player.skillManager;
		skills.skillTree.combatSkills.selected = route;
		skills.skillTree.combatSkills.routes[route][0].level = 1;
		skills.skillTree.combatSkills.routes[route][1].level = 1;
		skills.magicType = magic;
		skills.gainType = gain;
	}

	List<EntityProjectile> Flying()
	{
		List<EntityProjectile> flying = new List<EntityProjectile>();
		// Only active projectiles count; an inactive one counts as recycled, and the bow test sees
		// that same object fly again.
		foreach (EntityProjectile p in ProjectileFactory.instance.GetComponentsInChildren<EntityProjectile>())
		{
			if (p.gameObject.activeSelf)
			{
				flying.Add(p);
			}
		}
		return flying;
	}

	void AssertNoException()
	{
		Assert.DoesNotContain(log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}

	[Fact]
	public void ADrawnBowShootsAnArrowThatHurtsACreatureUsesAnArrowAndIsRecycled()
	{
		Enter();
		world.itemPackage.AddItem(Item.arrow.id, 3);
		Hold(259);
		EntityLiving horse = Target(AnimalType.horse, 6);
		Run("hold 640 360", "wait 1");
		Aim(horse);
		Run("release");
		Run("frames 1");
		// Three arrows were added and one shot, leaving 2.
		Assert.Equal(2, world.itemPackage.GetItemCount(Item.arrow.id));
		EntityProjectile arrow = Assert.Single(Flying());
		Assert.Equal(ProjectileType.Arrow, arrow.projectileType);
		Run("wait 1");
		Assert.True(horse.GetHealth() < horse.maxHealth, "health " + horse.GetHealth());
		Assert.Empty(Flying());

		// The next shot reuses the recycled arrow.
		Run("wait 1", "hold 640 360", "wait 1", "release", "frames 1");
		// Assert.Same compares references, so a newly made arrow would fail here.
		Assert.Same(arrow, Assert.Single(Flying()));
		AssertNoException();
	}

	[Fact]
	public void WithoutArrowsTheBowDrawsNothingAndShootsNothing()
	{
		Enter();
		Hold(259);
		Run("hold 640 360", "wait 1", "release", "wait 1");
		Assert.Empty(Flying());
		// NeedReduceSpeed stays false, so no draw state slows the player when there are no arrows.
		Assert.False(world.handHolder.state.NeedReduceSpeed());
		AssertNoException();
	}

	[Fact]
	public void TheWandShootsMagicForManaWithACoolDownAndAHealGainRestoresHealth()
	{
		Enter();
		Learn(0, ProjectileType.Fireball, GainType.Heal);
		SkillManager skills = world.player.skillManager;
		Hold(261);
		EntityLiving horse = Target(AnimalType.horse, 6);
		Run("touch 640 360", "frames 1");
		Assert.Equal(ProjectileType.Fireball, Assert.Single(Flying()).projectileType);
		// Precision 0 rounds both values to whole numbers, so a fraction of mana regained within
		// the frame does not fail the check.
		Assert.Equal(SkillManager.MAX_MANA - skills.MagicCost, skills.Mana, 0);
		Run("wait 1");
		Assert.True(horse.GetHealth() < horse.maxHealth);
		Assert.Equal(BuffType.Burning, horse.buffController.GetBuff());

		world.player.health = 5;
		Run("click GameUI/uiPlaying/btGain", "wait 2");
		Assert.True(world.player.health > 5, "health " + world.player.health);
		AssertNoException();
	}

	[Fact]
	public void MagicIsRefusedInItsCoolDownWithoutManaAndBeforeItIsLearned()
	{
		Enter();
		Run("click GameUI/uiPlaying/btMagic", "frames 1");
		Assert.Empty(Flying());
		Assert.Contains(GlobalStringManager.dict["error_not_learn"], Run("show GameUI/uiMessage"));

		Learn(1, ProjectileType.IceLance, GainType.Defence);
		SkillManager skills = world.player.skillManager;
		// Two quick clicks give one shot, the second being refused in the cool-down.
		Run("click GameUI/uiPlaying/btMagic", "click GameUI/uiPlaying/btMagic", "frames 1");
		Assert.Single(Flying());
		float mana = skills.Mana;
		Assert.Equal(SkillManager.MAX_MANA - skills.MagicCost, mana, 0);

		// Past the cool-down and the shot's flight, with too little mana.
		Run("wait 6");
		Assert.Empty(Flying());
		// Meant to leave just under one cast: with Mana 37.6 and MagicCost 20 the argument is
		// (int)37.6 - 20 + 1 = 18, and if UseMagic spends it, 19.6 is left, short of 20.
		skills.UseMagic((int)skills.Mana - skills.MagicCost + 1);
		mana = skills.Mana;
		Run("click GameUI/uiPlaying/btMagic", "frames 1");
		Assert.Empty(Flying());
		// A refused cast may let mana rise but must not lower it.
		Assert.True(skills.Mana >= mana);
		AssertNoException();
	}

	[Fact]
	public void FireKeepsBurningACreatureAndIceSlowsItUntilTheBuffEnds()
	{
		Enter();
		EntityLiving horse = AnimalCreator.instance.Create(new AnimalCreateRequest(AnimalType.horse, feet + new Vector3(0, 0, 4), Quaternion.identity, 10, 0));
		horse.OnDamage(DamageType.Entity | DamageType.Burning, 1, 1);
		float health = horse.GetHealth();
		Run("wait 2");
		// Two seconds of burning must cost at least burningDamage[1].
		Assert.True(horse.GetHealth() <= health - BuffAttributes.burningDamage[1], "health " + horse.GetHealth());
		// Waiting out burningDuration[1] seconds, the float written into the command string, ends
		// the buff.
		Run("wait " + BuffAttributes.burningDuration[1]);
		Assert.Equal(BuffType.None, horse.buffController.GetBuff());

		Run("wait 1");
		horse.OnDamage(DamageType.Entity | DamageType.Frozen, 1, 1);
		Assert.Equal(BuffType.Frozen, horse.buffController.GetBuff());
		Assert.Equal(BuffAttributes.frozenSpeedReduce[1], horse.buffController.SpeedReduce);
		// Half a second past frozenDuration[1] gives margin for the buff to end; SpeedReduce then
		// returns to 1f, its value with no buff.
		Run("wait " + (BuffAttributes.frozenDuration[1] + 0.5f));
		Assert.Equal(BuffType.None, horse.buffController.GetBuff());
		Assert.Equal(1f, horse.buffController.SpeedReduce);
		AssertNoException();
	}

	[Fact]
	public void AHagsMagicFliesToThePlayerAndHurtsThem()
	{
		Enter();
		TimeManager.instance.time = DayNightCycleController.instance.dayLength * 0.75f;
		EntityHag hag = (EntityHag)AnimalCreator.instance.Create(new AnimalCreateRequest(AnimalType.hag, feet + new Vector3(0, 0, 6), Quaternion.identity, 8, 0));
		bool flew = false;
		// Up to 150 frames, stopping once the player is hurt; flew is or-ed each frame because the
		// magic may be gone before health drops.
		for (int i = 0; i < 150 && world.player.IsFullHealth; i++)
		{
			Run("frames 1");
			flew |= Flying().Exists(p => p.projectileType == ProjectileType.HagMagic);
		}
		Assert.True(flew);
		Assert.False(world.player.IsFullHealth);
		Assert.True(GameSceneController.instance.uiGainMagic.imgHagMagic.enabled);
		AssertNoException();
	}
}
