/*
 * Sets up a dungeon run in OpenDungeonTab: experience thresholds are rewritten, a portal is built
 * by PortalTests.BuildPortal, and taps and clicks open its window on the Dungeon tab. Tap projects
 * a map point to the screen. SpawnRing reads the map's private list of boss-stage chunks so that a
 * second visit can be compared with the first. The tests then check the world, the package, coins
 * and UI text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Dungeons: from an active portal's Dungeon tab the player, with the level and the items the
// Dungeon_Basic table asks, enters the boss stage, kills the boss for its rewards and goes back
// to the world through the portal that opens.
public class DungeonTests : GameTest
{
	const string Window = "GameUI/uiPortal";
	const string Entry = Window + "/portalList/PortalEntry(Clone)";

	// A world with an active portal whose window is open on the Dungeon tab, the player at level.
	World OpenDungeonTab(int level, out Vector3i core)
	{
		GlobalStringManager.Initialize();
		World world = EnterWorld(1, 0, 5);
		// Level thresholds 0, 1, 2, ... up to MAX_LEVEL, so the tests rely on n points of
		// experience reaching level n; the refusal test at 9 passes the level check after one more
		// point.
		world.player.skillManager.SetLevelUpExperience(Enumerable.Range(0, SkillManager.MAX_LEVEL + 1).ToArray());
		world.player.skillManager.AddExperience(level);
		core = PortalTests.BuildPortal(world, 0);
		// Taps the top face centre of the portal core's cell.
		Tap(world, new Vector3(core.x + 0.5f, core.y + 1f, core.z + 0.5f));
		// Clicks the portal-state button, the Dungeon tab and the first listed dungeon.
		Run("click " + Window + "/portalState/imgPortalState", "click " + Window + "/dungeonBackground", "click " + Entry);
		return world;
	}

	void Tap(World world, Vector3 point)
	{
		// Subtracting centerAxis turns map coordinates back into scene coordinates before
		// projecting to screen pixels.
		Vector3 screen = Camera.main.WorldToScreenPoint(point - (Vector3)world.centerAxis);
		Run("touch " + screen.x + " " + screen.y, "frames 1");
	}

	string Show(string path)
	{
		return Run("show " + path).Replace("\r", "");
	}

	[Fact]
	public void TheBossStageIsEnteredWonAndLeftByItsPortal()
	{
		Vector3i core;
		World world = OpenDungeonTab(10, out core);
		int ores = world.itemPackage.GetItemCount(Item.amethystOre.id);
		int coins = GlobalData.coins;
		string screen = Show(Window);
		Assert.Contains("portalName \"Dragon Lair\"", screen);
		Assert.Contains("txtDungeonLevelLimited \"10\"", screen);
		Run("click " + Window + "/imgPortalEnter", "frames 2");

		Assert.True(world.isInBossStage);
		Assert.Equal(ores - 1, world.itemPackage.GetItemCount(Item.amethystOre.id));
		// Kept to compare with the second visit below.
		int ring = SpawnRing(world).Count;
		Assert.True(ring > 0);
		Assert.Equal(BlockType.CorrodedDirtSurface, world.map.GetBlockType(0, (int)world.player.pos.y - 1, 0));
		Assert.True(world.map.GetPrecipitationHeightInBossStage(-60, 0) > world.player.pos.y + 10);
		EntityBoss boss = MonoInstance<AnimalCreator>.instance.GetTargetEntity((int)AnimalType.dragon) as EntityBoss;
		Assert.Equal(100, boss.maxHealth);
		Assert.Contains("imgBossHealth", Show("GameUI/uiPlaying/objBossHealth"));

		// The boss comes at a player in sight and hurts him.
		world.player.pos = world.player.lastPosition = boss.pos + new Vector3(0, 0, -14);
		float health = world.player.health;
		Run("wait 8");
		// Placed 14 cells away, the boss must close to within 12 in eight seconds.
		Assert.True(Vector3.Distance(boss.pos, world.player.pos) < 12);
		Assert.True(world.player.health < health);
		// 1000 damage is well past the boss's maxHealth of 100.
		boss.OnDamage(DamageType.Entity, 1000f);
		Run("wait 4");
		Assert.Equal(coins + 100, GlobalData.coins);
		Assert.True(world.itemPackage.GetItemCount(66) > 0);
		// An empty show result means the boss health bar is no longer shown.
		Assert.Equal("", Show("GameUI/uiPlaying/objBossHealth"));
		Vector3 spawn = world.playerSpawnPositionInBossStage;
		Assert.Equal(BlockType.PortalBoss, world.map.GetBlockType(0, (int)spawn.y, 0));

		world.player.pos = world.player.lastPosition = spawn + new Vector3(0, 0, -4);
		Tap(world, spawn + new Vector3(0, 1, 0));
		Assert.Contains("portalName \"Portal1\"", Show(Window));
		Run("click " + Entry, "click " + Window + "/imgPortalEnter", "frames 2");
		Assert.False(world.isInBossStage);
		Assert.Equal(BlockType.PortalBase, world.map.GetBlockType(core.x, core.y, core.z));
		// The return puts the player within a cell or two of the core on x and z.
		Assert.InRange(world.player.pos.x, core.x - 1, core.x + 2);
		Assert.InRange(world.player.pos.z, core.z - 1, core.z + 2);

		// A second visit has the same ring of chunks where monsters spawn, not each chunk twice.
		world.itemPackage.AddItem(Item.amethystOre.id, 1, -1);
		// Enters directly, without the window, by the first Dungeon portal.
		world.EnterBossStage(world.portalController.GetPortalList(PortalType.Dungeon)[0] as DungeonPortalInfo, 0);
		Assert.True(world.isInBossStage);
		Assert.Equal(ring, SpawnRing(world).Count);
		Assert.Empty(log.FindAll(l => l.StartsWith("Exception") || l.StartsWith("Error")));
	}

	static System.Collections.Generic.List<Chunk> SpawnRing(World world)
	{
		// Reads the Map's private saveChunksInBossStage field by reflection; if it is renamed,
		// GetField returns null and this throws.
		return (System.Collections.Generic.List<Chunk>)typeof(Map).GetField("saveChunksInBossStage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(world.map);
	}

	[Fact]
	public void ADungeonIsRefusedBelowItsLevelOrWithoutItsItems()
	{
		Vector3i core;
		World world = OpenDungeonTab(9, out core);
		Run("click " + Window + "/imgPortalEnter");
		Assert.Contains("You cannot enter this dungeon yet.", Show("GameUI/uiMessage"));
		Assert.False(world.isInBossStage);

		world.player.skillManager.AddExperience(1);
		// Removes every amethyst ore, so the level now passes but the items do not.
		world.itemPackage.RemoveItem(Item.amethystOre.id, world.itemPackage.GetItemCount(Item.amethystOre.id));
		Run("click " + Window + "/imgClose");
		Tap(world, new Vector3(core.x + 0.5f, core.y + 1f, core.z + 0.5f));
		Assert.Contains("imgPortalState", Show(Window));
		Run("click " + Window + "/dungeonBackground", "click " + Entry, "click " + Window + "/imgPortalEnter");
		Assert.False(world.isInBossStage);
		Assert.Contains("portalEntryInactive", Show(Window));
	}
}
