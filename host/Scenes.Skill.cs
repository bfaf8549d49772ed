using UnityEngine;

// The skill tab: a button for each combat skill, route after route, and for each passive skill,
// with the upgrade and reset buttons.
public static partial class Scenes
{
	static NewUITabSkill SkillTab(GameObject package)
	{
		NewUITabSkill tab = Child<NewUITabSkill>(package, "uiTabSkill", false);
		GameObject go = tab.gameObject;
		GameObject combat = Node(go, "combat");
		tab.combatSkillEntrys = new UISkillEntry[SkillTree.ROUTE_COUNT * 3];
		for (int i = 0; i < tab.combatSkillEntrys.Length; i++)
		{
			tab.combatSkillEntrys[i] = SkillEntry(combat, "skill" + i, tab, UISkillButtonEvent.MagicType.Combat, i / 3, i % 3);
		}
		GameObject passive = Node(go, "passive");
		tab.passiveSkillEntrys = new UISkillEntry[SkillTree.PASSIVE_COUNT];
		for (int i = 0; i < tab.passiveSkillEntrys.Length; i++)
		{
			tab.passiveSkillEntrys[i] = SkillEntry(passive, "skill" + i, tab, UISkillButtonEvent.MagicType.Passive, 0, i);
		}
		Child<UIButton>(go, "btUpgrade", true).onClick.Add(new EventDelegate(tab, "UpgradeCurrentSelected"));
		Child<UIButton>(go, "btReset", true).onClick.Add(new EventDelegate(tab, "ResetSkillTree"));
		return tab;
	}

	// A skill button: its tint buttons are in place before the entry collects them.
	static UISkillEntry SkillEntry(GameObject parent, string name, NewUITabSkill tab, UISkillButtonEvent.MagicType type, int route, int index)
	{
		GameObject go = Child<UIButton>(parent, name, true).gameObject;
		go.AddComponent<UIEventListener>();
		UISkillButtonEvent button = go.AddComponent<UISkillButtonEvent>();
		button.uiSkill = tab;
		button.magicType = type;
		button.routeIndex = route;
		button.index = index;
		UISkillEntry entry = go.AddComponent<UISkillEntry>();
		entry.buttonEvent = button;
		entry.imgBack = SpriteChild(go, "imgBack", "skillBack", true);
		entry.normalSpriteName = "skillBack";
		entry.selectSpriteName = "skillBackSelected";
		return entry;
	}
}
