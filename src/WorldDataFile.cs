using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// What a world holds besides its chunks, in "save.txt" beside world.txt, one "key=value" a line:
///   pos=x,y,z (block coordinates), rot=x,y,z,w (the camera), health, hunger=food,saturation,
///   exhaustion, deaths, time (TimeManager.time), selected (the quick-bar slot in the hand);
///   skills=level,experience,skillPoints, skillTypes=magic,gain,enchant, skillRoute (the chosen
///   route), skillNodes=level,... (the combat nodes route by route, then the passive ones);
///   items, food, flowers, furniture, tools = capacity;id,count,durability,maxDurability;... (a
///   group a slot), quickbar=package:slot,... (what each quick-bar slot links to, -1 for none),
///   armor=id,count,durability,maxDurability;... (the five slots);
///   mountSelected, mount&lt;i&gt;=favour,feedItem,feedCount,feedPercentage;
///   portalCount, portal=x,y,z,active,name (a line a built portal);
///   shopTime (ticks of the last restock), shop&lt;i&gt;=itemID,amount,moneyType,price,soldOut;
///   kills=count,... (the kill counter), mission&lt;id&gt;=state,startCount,notified (state 1
///   active, 2 claimed).
/// Tutorials keep no such file. A world without one starts fresh.
/// </summary>
public class WorldDataFile
{
	private const string FILE_NAME = "save.txt";
	private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	/// <summary>
	/// The lines read by Read, null when the world has nothing saved.
	/// </summary>
	private static Dictionary<string, string> values;
	private static List<string> portals;

	private static string GetPath()
	{
		return Path.Combine(SaveHelper.GetWorldPath(GlobalData.worldID), FILE_NAME);
	}

	/// <summary>
	/// Reads the file of the world being entered; false when there is none.
	/// </summary>
	public static bool Read()
	{
		values = null;
		portals = new List<string>();
		// The deaths of this world, none in a new one.
		EntityPlayer.DeadNumber = 0;
		string path = GetPath();
		if (GlobalData.isTutorial || !File.Exists(path))
		{
			return false;
		}
		try
		{
			Dictionary<string, string> read = new Dictionary<string, string>();
			foreach (string line in File.ReadAllText(path).Split('\n'))
			{
				int split = line.IndexOf('=');
				if (split <= 0)
				{
					continue;
				}
				string key = line.Substring(0, split);
				string value = line.Substring(split + 1).TrimEnd('\r');
				if (key == "portal")
				{
					portals.Add(value);
				}
				else
				{
					read[key] = value;
				}
			}
			values = read;
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
		}
		return values != null;
	}

	/// <summary>
	/// The block the player stood on when the world was saved; zero when nothing was read.
	/// </summary>
	public static Vector3i GetPlayerBlock()
	{
		if (values == null)
		{
			return Vector3i.Zero;
		}
		Vector3 pos = ReadVector(values["pos"]);
		return new Vector3i(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), Mathf.FloorToInt(pos.z));
	}

	/// <summary>
	/// Gives the world what Read read, once its chunks are loaded; false when nothing was read.
	/// </summary>
	public static bool Load()
	{
		if (values == null)
		{
			return false;
		}
		try
		{
			LoadValues();
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
		}
		values = null;
		return true;
	}

	private static void LoadValues()
	{
		World world = MonoInstance<World>.instance;
		EntityPlayer player = world.player;
		Vector3 pos = ReadVector(values["pos"]);
		player.pos = new Vector3(pos.x - world.centerAxis.x, pos.y - world.centerAxis.y, pos.z - world.centerAxis.z);
		player.lastPosition = player.pos;
		float[] rot = ReadFloats(values["rot"]);
		player.SetRotation(new Quaternion(rot[0], rot[1], rot[2], rot[3]));
		player.health = ReadFloat(values["health"]);
		float[] hunger = ReadFloats(values["hunger"]);
		player.hungerController.Reset((int)hunger[0], hunger[1], hunger[2]);
		EntityPlayer.DeadNumber = int.Parse(values["deaths"]);
		MonoInstance<TimeManager>.instance.time = MonoInstance<TimeManager>.instance.lastTime = ReadFloat(values["time"]);

		// Level, experience and points, then the skills learned, their route and what it gives.
		SkillManager skills = player.skillManager;
		int[] experience = ReadInts(values["skills"]);
		skills.level = experience[0];
		skills.experience = experience[1];
		skills.skillPoints = experience[2];
		int[] types = ReadInts(values["skillTypes"]);
		skills.magicType = (ProjectileType)types[0];
		skills.gainType = (GainType)types[1];
		skills.enchantType = (EnchantType)types[2];
		skills.skillTree.combatSkills.selected = int.Parse(values["skillRoute"]);
		int[] nodeLevels = ReadInts(values["skillNodes"]);
		List<SkillNode> nodes = GetSkillNodes(skills.skillTree);
		for (int i = 0; i < nodes.Count; i++)
		{
			nodes[i].level = nodeLevels[i];
			if (nodes[i] is NodeCombat)
			{
				((NodeCombat)nodes[i]).ChangeExtraDescription();
			}
		}

		// The packages, then the quick bar's links into them and the totals of what they hold.
		world.itemPackage.currentCapacity = ReadEntries(values["items"], world.itemPackage.itemEntrys);
		world.foodPackage.currentCapacity = ReadEntries(values["food"], world.foodPackage.foodEntrys);
		world.flowerPackage.currentCapacity = ReadEntries(values["flowers"], world.flowerPackage.flowerEntrys);
		world.furnaturePackage.currentCapacity = ReadEntries(values["furniture"], world.furnaturePackage.furnatureEntrys);
		world.toolPackage.currentCapacity = ReadEntries(values["tools"], world.toolPackage.toolEntrys);
		ItemPackageEntry[][] packages = GetPackages(world);
		string[] links = values["quickbar"].Split(',');
		for (int i = 0; i < ItemPackage.SHORT_BAR_COUNT; i++)
		{
			string[] link = links[i].Split(':');
			world.itemPackage.itemEntrys[i] = link.Length < 2 ? ItemPackageEntry.emptyPackageEntry : packages[int.Parse(link[0])][int.Parse(link[1])];
		}
		Recount(world.itemPackage.itemEntrys, world.itemPackage.itemCountList);
		Recount(world.foodPackage.foodEntrys, world.foodPackage.itemCountList);
		Recount(world.flowerPackage.flowerEntrys, world.flowerPackage.itemCountList);
		Recount(world.furnaturePackage.furnatureEntrys, world.furnaturePackage.itemCountList);

		// The armour goes on as if from the item package, which counts it first.
		string[] armor = values["armor"].Split(';');
		for (int i = 0; i < armor.Length; i++)
		{
			ItemPackageEntry entry = ReadEntry(armor[i]);
			if (entry.id >= 0)
			{
				world.itemPackage.AddItemCount(entry.id, entry.count);
				player.armorManager.EquipArmor(i, entry);
			}
		}

		// The mounts' favour and feeding; which are unlocked belongs to every world (GlobalDataFile).
		TamedEntityManager tamed = world.tamedEntityManager;
		for (int i = 0; i < tamed.entitiesCanBeTamed.Length; i++)
		{
			string value;
			if (tamed.entitiesCanBeTamed[i] != null && values.TryGetValue("mount" + i, out value))
			{
				float[] mount = ReadFloats(value);
				tamed.entitiesCanBeTamed[i].summoningFavorability = mount[0];
				tamed.entitiesCanBeTamed[i].feedController.currentFeedItem = (int)mount[1];
				tamed.entitiesCanBeTamed[i].feedController.currentFeedCount = (int)mount[2];
				tamed.entitiesCanBeTamed[i].feedController.feedPercentage = (int)mount[3];
			}
		}
		tamed.selectedEntity = int.Parse(values["mountSelected"]);

		// The built portals with their names and states.
		List<PortalInfo> portalList = world.portalController.GetPortalList(PortalType.NormalPortal);
		portalList.Clear();
		foreach (string portal in portals)
		{
			string[] col = portal.Split(new char[] { ',' }, 5);
			portalList.Add(new PortalInfo(new StringBuilder(col[4]), new Vector3i(int.Parse(col[0]), int.Parse(col[1]), int.Parse(col[2])), col[3] == "1"));
		}
		world.portalController.CreatedPortalCount = int.Parse(values["portalCount"]);

		world.shop.lastRefreshTime = new DateTime(long.Parse(values["shopTime"]));
		for (int i = 0; i < world.shop.sales.Length; i++)
		{
			int[] col = ReadInts(values["shop" + i]);
			ShopEntry entry = new ShopEntry();
			entry.itemID = col[0];
			entry.amount = col[1];
			entry.moneyType = (MoneyType)col[2];
			entry.price = col[3];
			entry.isSoldOut = col[4] == 1;
			world.shop.sales[i] = entry;
		}

		LoadMissions();

		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
		MonoInstance<GameSceneController>.instance.uiPlaying.SetSelect(int.Parse(values["selected"]), false);
		// A player who left dead comes back to the death screen.
		if (player.IsDead)
		{
			MonoInstance<GameSceneController>.instance.ShowDeadScreen();
		}
	}

	/// <summary>
	/// The kill counter, then each mission as it was: claimed ones let their children in, active
	/// ones keep the count they started from.
	/// </summary>
	private static void LoadMissions()
	{
		MissionController missions = MonoInstance<MissionController>.instance;
		int[] kills = ReadInts(values["kills"]);
		Array.Copy(kills, missions.killCounter.killCount, Mathf.Min(kills.Length, missions.killCounter.killCount.Length));
		missions.ActivedMission.Clear();
		foreach (TopologyNode node in missions.MissionNodes)
		{
			string value;
			int[] col = values.TryGetValue("mission" + node.mission.id, out value) ? ReadInts(value) : new int[] { 0, 0, 0 };
			node.hasVisited = col[0] > 0;
			node.mission.isFinished = col[0] == 2;
			node.mission.startCount = col[1];
			node.mission.isNotified = col[2] == 1;
			if (col[0] == 1)
			{
				missions.ActivedMission.Add(node);
			}
			else if (col[0] == 2)
			{
				node.ReduceChildIndegree();
			}
		}
	}

	/// <summary>
	/// Writes the world as it is now; nothing for a tutorial.
	/// </summary>
	public static void Save()
	{
		World world = MonoInstance<World>.instance;
		if (world.isTutorial)
		{
			return;
		}
		try
		{
			File.WriteAllText(GetPath(), GetText(world));
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
		}
	}

	private static string GetText(World world)
	{
		StringBuilder sb = new StringBuilder();
		EntityPlayer player = world.player;
		Vector3 pos = player.pos;
		Quaternion rot = player.GetRotation();
		Line(sb, "pos", Floats(pos.x + world.centerAxis.x, pos.y + world.centerAxis.y, pos.z + world.centerAxis.z));
		Line(sb, "rot", Floats(rot.x, rot.y, rot.z, rot.w));
		Line(sb, "health", Floats(player.health));
		Line(sb, "hunger", Floats(player.hungerController.foodLevel, player.hungerController.saturationLevel, player.hungerController.exhaustionLevel));
		Line(sb, "deaths", EntityPlayer.DeadNumber.ToString());
		Line(sb, "time", Floats(MonoInstance<TimeManager>.instance.time));
		Line(sb, "selected", ItemPackage.IsSelected.ToString());

		SkillManager skills = player.skillManager;
		Line(sb, "skills", skills.level + "," + skills.experience + "," + skills.skillPoints);
		Line(sb, "skillTypes", (int)skills.magicType + "," + (int)skills.gainType + "," + (int)skills.enchantType);
		Line(sb, "skillRoute", skills.skillTree.combatSkills.selected.ToString());
		Line(sb, "skillNodes", string.Join(",", GetSkillNodes(skills.skillTree).ConvertAll(node => node.level)));

		Line(sb, "items", Entries(world.itemPackage.currentCapacity, world.itemPackage.itemEntrys));
		Line(sb, "food", Entries(world.foodPackage.currentCapacity, world.foodPackage.foodEntrys));
		Line(sb, "flowers", Entries(world.flowerPackage.currentCapacity, world.flowerPackage.flowerEntrys));
		Line(sb, "furniture", Entries(world.furnaturePackage.currentCapacity, world.furnaturePackage.furnatureEntrys));
		Line(sb, "tools", Entries(world.toolPackage.currentCapacity, world.toolPackage.toolEntrys));
		ItemPackageEntry[][] packages = GetPackages(world);
		string[] links = new string[ItemPackage.SHORT_BAR_COUNT];
		for (int i = 0; i < links.Length; i++)
		{
			links[i] = "-1";
			ItemPackageEntry entry = world.itemPackage.itemEntrys[i];
			for (int p = 0; p < packages.Length && entry != null && entry.id >= 0; p++)
			{
				// Package slots from SHORT_BAR_COUNT on hold the entries; the bar only links them.
				int slot = Array.IndexOf(packages[p], entry, ItemPackage.SHORT_BAR_COUNT);
				if (slot >= 0)
				{
					links[i] = p + ":" + slot;
					break;
				}
			}
		}
		Line(sb, "quickbar", string.Join(",", links));
		string[] armor = new string[5];
		for (int i = 0; i < armor.Length; i++)
		{
			armor[i] = Entry(player.armorManager.GetPackageEntry(i));
		}
		Line(sb, "armor", string.Join(";", armor));

		TamedEntityManager tamed = world.tamedEntityManager;
		Line(sb, "mountSelected", tamed.selectedEntity.ToString());
		for (int i = 0; i < tamed.entitiesCanBeTamed.Length; i++)
		{
			TamedEntity mount = tamed.entitiesCanBeTamed[i];
			if (mount != null)
			{
				Line(sb, "mount" + i, Floats(mount.summoningFavorability, mount.feedController.currentFeedItem, mount.feedController.currentFeedCount, mount.feedController.feedPercentage));
			}
		}

		Line(sb, "portalCount", world.portalController.CreatedPortalCount.ToString());
		foreach (PortalInfo portal in world.portalController.GetPortalList(PortalType.NormalPortal))
		{
			// The name is the last field and one line of the file.
			Line(sb, "portal", portal.key.x + "," + portal.key.y + "," + portal.key.z + "," + (portal.isActive ? 1 : 0) + "," + portal.name.ToString().Replace('\n', ' ').Replace('\r', ' '));
		}

		Line(sb, "shopTime", world.shop.lastRefreshTime.Ticks.ToString());
		for (int i = 0; i < world.shop.sales.Length; i++)
		{
			ShopEntry entry = world.shop.sales[i];
			Line(sb, "shop" + i, entry.itemID + "," + entry.amount + "," + (int)entry.moneyType + "," + entry.price + "," + (entry.isSoldOut ? 1 : 0));
		}

		MissionController missions = MonoInstance<MissionController>.instance;
		Line(sb, "kills", string.Join(",", missions.killCounter.killCount));
		foreach (TopologyNode node in missions.MissionNodes)
		{
			if (node.hasVisited)
			{
				Line(sb, "mission" + node.mission.id, (node.mission.isFinished ? 2 : 1) + "," + node.mission.startCount + "," + (node.mission.isNotified ? 1 : 0));
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// The combat nodes route by route, then the passive ones.
	/// </summary>
	private static List<SkillNode> GetSkillNodes(SkillTree tree)
	{
		List<SkillNode> nodes = new List<SkillNode>();
		foreach (List<NodeCombat> route in tree.combatSkills.routes)
		{
			nodes.AddRange(route.ToArray());
		}
		nodes.AddRange(tree.passiveSkills);
		return nodes;
	}

	private static ItemPackageEntry[][] GetPackages(World world)
	{
		return new ItemPackageEntry[][] { world.itemPackage.itemEntrys, world.foodPackage.foodEntrys, world.flowerPackage.flowerEntrys, world.furnaturePackage.furnatureEntrys, world.toolPackage.toolEntrys };
	}

	private static void Line(StringBuilder sb, string key, string value)
	{
		sb.Append(key).Append('=').Append(value).Append('\n');
	}

	private static string Floats(params float[] values)
	{
		string[] text = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			text[i] = values[i].ToString("R", Invariant);
		}
		return string.Join(",", text);
	}

	private static float ReadFloat(string text)
	{
		return float.Parse(text, Invariant);
	}

	private static float[] ReadFloats(string text)
	{
		string[] col = text.Split(',');
		float[] values = new float[col.Length];
		for (int i = 0; i < col.Length; i++)
		{
			values[i] = ReadFloat(col[i]);
		}
		return values;
	}

	private static int[] ReadInts(string text)
	{
		string[] col = text.Split(',');
		int[] values = new int[col.Length];
		for (int i = 0; i < col.Length; i++)
		{
			values[i] = int.Parse(col[i]);
		}
		return values;
	}

	private static Vector3 ReadVector(string text)
	{
		float[] v = ReadFloats(text);
		return new Vector3(v[0], v[1], v[2]);
	}

	private static string Entry(ItemPackageEntry entry)
	{
		return entry.id < 0 ? "-1" : entry.id + "," + entry.count + "," + entry.durability + "," + entry.maxDurability;
	}

	private static ItemPackageEntry ReadEntry(string text)
	{
		int[] col = ReadInts(text);
		if (col[0] < 0)
		{
			return ItemPackageEntry.emptyPackageEntry;
		}
		ItemPackageEntry entry = new ItemPackageEntry(col[0], col[1], col[2]);
		entry.maxDurability = col[3];
		return entry;
	}

	private static string Entries(int capacity, ItemPackageEntry[] entries)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(capacity);
		for (int i = 0; i < entries.Length; i++)
		{
			sb.Append(';').Append(entries[i] == null ? "-1" : Entry(entries[i]));
		}
		return sb.ToString();
	}

	/// <summary>
	/// Fills the slots from a line of Entries and returns the capacity.
	/// </summary>
	private static int ReadEntries(string text, ItemPackageEntry[] entries)
	{
		string[] col = text.Split(';');
		for (int i = 0; i < entries.Length; i++)
		{
			entries[i] = i + 1 < col.Length ? ReadEntry(col[i + 1]) : ItemPackageEntry.emptyPackageEntry;
		}
		return int.Parse(col[0]);
	}

	/// <summary>
	/// The totals of a package's items, from its slots past the quick bar.
	/// </summary>
	private static void Recount(ItemPackageEntry[] entries, int[] itemCountList)
	{
		Array.Clear(itemCountList, 0, itemCountList.Length);
		for (int i = ItemPackage.SHORT_BAR_COUNT; i < entries.Length; i++)
		{
			if (entries[i].id >= 0)
			{
				itemCountList[entries[i].id] += entries[i].count;
			}
		}
	}
}
