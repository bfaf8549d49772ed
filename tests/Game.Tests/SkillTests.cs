/*
 * These tests raise the player's level through experience and spend the points on the package
 * window's skill tab. They check the labels and the SkillManager values that the skills change.
 * Enter loads the strings, enters the world and keeps the skill manager in fields shared by the
 * helpers, so each test calls it first. Open must come before Upgrade, because the tab buttons
 * only exist once the tab is shown.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// Skills: experience raises the level and gives skill points, the skill tab spends them on skills
// that change what the player does, and a reset gives them back for coins.
public class SkillTests : GameTest
{
	const string Tab = "GameUI/uiPackage/uiTabSkill";
	World world;
	SkillManager skills;

	void Enter()
	{
		// The strings are needed because the tab shows skill names such as "MINER".
		GlobalStringManager.Initialize();
		world = EnterWorld(1, 0, 5);
		skills = world.player.skillManager;
	}

	void Open()
	{
		// Opens the package window and then its skills tab.
		Run("click GameUI/uiPlaying/btPackage", "click GameUI/uiPackage/uiTabHolder/tabSkills");
	}

	// Selects a skill button of the tab and presses upgrade.
	void Upgrade(string skill)
	{
		Run("click " + Tab + "/" + skill, "click " + Tab + "/btUpgrade");
	}

	static string Label(string path)
	{
		// Reads the text of the UILabel at a scene path.
		return EngineHost.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void ExperienceGivesPointsThatUpgradeSkillsAndAResetReturnsThemForCoins()
	{
		Enter();
		// Player_Experience: level 1 at 10, level 6 at 210.
		skills.AddExperience(215);
		Run("frames 1");
		Assert.Equal("6 215", Label("GameUI/uiPlaying/objPlayerStatus/expValue") + " " + Label("GameUI/uiPlaying/objPlayerStatus/experienceValue"));
		Open();
		Assert.Equal("6", Label(Tab + "/skillPoints"));

		Upgrade("passive/skill4");
		Assert.Equal("MINER", Label(Tab + "/skillName"));
		Assert.Equal(1.1f, skills.PickaxeSpeedUp, 3);
		Upgrade("combat/skill0");
		float damage = skills.MagicDamage;
		// A second press upgrades the selected Fireball to level 2: 6 - 1 - 2 leaves 3 points.
		Run("click " + Tab + "/btUpgrade");
		Assert.True(skills.MagicDamage > damage);
		Assert.Equal(ProjectileType.Fireball, skills.magicType);
		Assert.Equal("3", Label(Tab + "/skillPoints"));
		Assert.Equal("2", Label(Tab + "/combat/skill0/skillLevel"));

		// Passive level 1 (20) and Fireball level 2 (40).
		GlobalData.coins = 100;
		// The reset takes 20 + 40 = 60 of the 100 coins, returns all 6 points and puts the stats
		// back to their base values.
		Run("click " + Tab + "/btReset", "click GameUI/uiPurchaseComfirmation/btConfirm");
		Assert.Equal(40, GlobalData.coins);
		Assert.Equal(6, skills.SkillPoints);
		Assert.Equal(1f, skills.PickaxeSpeedUp);
		Assert.Equal(ProjectileType.Arrow, skills.magicType);
		Assert.Equal("0", Label(Tab + "/combat/skill0/skillLevel"));
	}

	[Fact]
	public void ACommaLocaleReadsTheSkillTablesDecimalsAlike()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, yet the table value must still read as 1.1.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Enter();
			skills.AddExperience(10);
			Open();
			Upgrade("passive/skill4");
			Assert.Equal(1.1f, skills.PickaxeSpeedUp, 3);
		}
		finally
		{
			// The culture is put back in a finally block, because CurrentCulture is thread state
			// that would leak into the next test.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void AnUpgradeIsRefusedWithoutPointsPastTheLevelLimitAndOutsideTheRoute()
	{
		Enter();
		// Ten experience points give level 1 and one point, which Fireball's first level takes.
		skills.AddExperience(10);
		Open();
		// Fireball's second level needs level 6.
		Upgrade("combat/skill0");
		// Twenty more experience points give a second point, but Fireball's second level is still
		// refused below level 6.
		skills.AddExperience(20);
		Run("click " + Tab + "/btUpgrade");
		Assert.Equal(1, skills.skillTree.combatSkills.routes[0][0].level);
		Assert.Contains("6", Label(Tab + "/skillExtra"));
		// The first route is chosen: the others are closed, and its gain needs its magic first.
		Upgrade("combat/skill3");
		Assert.Equal(0, skills.skillTree.combatSkills.routes[1][0].level);
		Assert.Equal(1, skills.SkillPoints);
		Upgrade("passive/skill0");
		Assert.Equal(0, skills.SkillPoints);
		// With no points left, this upgrade is refused.
		Upgrade("passive/skill1");
		Assert.Equal(0, skills.skillTree.passiveSkills[1].level);
	}

	[Fact]
	public void AResetIsRefusedWithoutCoins()
	{
		Enter();
		skills.AddExperience(10);
		Open();
		Upgrade("passive/skill2");
		// 19 coins is one short of the 20 that a reset of a single level costs.
		GlobalData.coins = 19;
		Run("click " + Tab + "/btReset", "click GameUI/uiPurchaseComfirmation/btConfirm");
		Assert.Equal(19, GlobalData.coins);
		Assert.Equal(1, skills.skillTree.passiveSkills[2].level);
		Assert.Equal(0, skills.SkillPoints);
	}

	[Fact]
	public void ALearnedRouteGivesItsMagicGainAndBladeAndTheWandCastsIt()
	{
		Enter();
		// Level 5 opens the route's third skill.
		skills.AddExperience(150);
		Open();
		Upgrade("combat/skill3");
		Upgrade("combat/skill4");
		Upgrade("combat/skill5");
		Assert.Equal("IceLance Defence Ice", skills.magicType + " " + skills.gainType + " " + skills.enchantType);

		Run("click GameUI/uiPackage/imgClose");
		// Item 261 is placed in slot 0. The hold and release select it, and the touch at the
		// screen centre casts.
		world.itemPackage.itemEntrys[0] = new ItemPackageEntry(261, 1);
		Run("hold GameUI/uiPlaying/shortPackage/item0", "release", "touch 640 360", "frames 1");
		// The shot is the active projectile in the factory's pool.
		EntityProjectile shot = System.Array.Find(ProjectileFactory.instance.GetComponentsInChildren<EntityProjectile>(), p => p.gameObject.activeSelf);
		Assert.Equal(ProjectileType.IceLance, shot.projectileType);
	}
}
