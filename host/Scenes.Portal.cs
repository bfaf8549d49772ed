using UnityEngine;

// The portal window: the Main and Dungeon tabs over the list of destinations (laid out from one
// entry prefab), the current portal's name field, crystal and activate/destroy button, the
// dungeon's description, level, requirements and rewards, the enter and close buttons.
public static partial class Scenes
{
	static UIPortal PortalWindow(GameObject ui, GameSceneController game)
	{
		UIPortal portal = Child<UIPortal>(ui, "uiPortal", false);
		GameObject go = portal.gameObject;
		portal.normalTabSpriteName = "tab";
		portal.highLightTabSpriteName = "tabSelected";
		portal.normalMainTitleSpriteName = "titlePortals";
		portal.highLightMainTitleSpriteName = "titlePortalsSelected";
		portal.normalDungeonTitleSpriteName = "titleDungeons";
		portal.highLightDungeonTitleSpriteName = "titleDungeonsSelected";
		portal.mainBackground = PortalTab(portal, "mainBackground", PortalType.Main, out portal.mainTitle);
		portal.dungeonBackground = PortalTab(portal, "dungeonBackground", PortalType.Dungeon, out portal.dungeonTitle);
		portal.btDungeonTab = portal.dungeonBackground.gameObject.AddComponent<UIButton>();
		// The portal tutorial points at the dungeon tab through these.
		portal.imgTabDungeon = portal.dungeonBackground;
		portal.imgDungeonTitle = portal.dungeonTitle;

		portal.portalList = Child<UIScrollView>(go, "portalList", true);
		portal.listFirstPos = new GameObject("listFirstPos").transform;
		portal.listFirstPos.parent = portal.portalList.transform;
		portal.listFirstPos.localPosition = new Vector3(0, 200, 0);
		portal.listOffset = -80;
		portal.portalEntryPrefab = PortalEntryPrefab();

		// The Main tab: the current portal's name, its crystal and the button that activates or
		// destroys it.
		portal.portalState = new GameObject("portalState");
		portal.portalState.transform.parent = go.transform;
		portal.inputField = Child<UIInput>(portal.portalState, "inputField", true);
		portal.inputField.label = Child<UILabel>(portal.inputField.gameObject, "label", true);
		portal.imgCrystal = Child<UISprite>(portal.portalState, "imgCrystal", true);
		portal.imgCrystal.spriteName = "crystal";
		portal.imgPortalState = PortalButton(portal.portalState, "imgPortalState", "portalState", portal, "ChangePortalState");

		// The Dungeon tab: what the selected dungeon asks and gives.
		portal.dungeonDescription = new GameObject("dungeonDescription");
		portal.dungeonDescription.transform.parent = go.transform;
		portal.dungeonDescription.SetActive(false);
		portal.txtDungeonDescription = Child<UILabel>(portal.dungeonDescription, "txtDungeonDescription", true);
		portal.txtDungeonLevelLimited = Child<UILabel>(portal.dungeonDescription, "txtDungeonLevelLimited", true);
		portal.dungeonRequirements = PortalItems(portal.dungeonDescription, "requirement", 3);
		portal.objNormalRewards = new GameObject("objNormalRewards");
		portal.objNormalRewards.transform.parent = portal.dungeonDescription.transform;
		portal.dungeonRewards = PortalItems(portal.objNormalRewards, "reward", 3);
		portal.objCoinRewards = new GameObject("objCoinRewards");
		portal.objCoinRewards.transform.parent = portal.dungeonDescription.transform;
		portal.coinRewards = Child<UILabel>(portal.objCoinRewards, "coinRewards", true);

		portal.imgPortalEnter = PortalButton(go, "imgPortalEnter", "portalEnter", portal, "EnterCurrentSelectedPortal");
		PortalButton(go, "imgClose", "close", game, "HidePortalInterface");
		return portal;
	}

	// A tab with its title; a tap switches the list to its type.
	static UISprite PortalTab(UIPortal portal, string name, PortalType type, out UISprite title)
	{
		UISprite tab = Child<UISprite>(portal.gameObject, name, true);
		tab.gameObject.AddComponent<UIEventListener>();
		tab.gameObject.AddComponent<UIPortalSwitchTabEvent>().type = type;
		title = Child<UISprite>(tab.gameObject, name.Replace("Background", "Title"), true);
		return tab;
	}

	static UISprite PortalButton(GameObject parent, string name, string sprite, MonoBehaviour target, string method)
	{
		UISprite button = Child<UISprite>(parent, name, true);
		button.spriteName = sprite;
		button.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		return button;
	}

	// Item slots showing an icon and a count.
	static NewUIItemPackageEntry[] PortalItems(GameObject parent, string name, int count)
	{
		NewUIItemPackageEntry[] entries = new NewUIItemPackageEntry[count];
		for (int i = 0; i < count; i++)
		{
			entries[i] = Child<NewUIItemPackageEntry>(parent, name + i, true);
			entries[i].imgBack = entries[i].gameObject.AddComponent<UISprite>();
			entries[i].imgBack.spriteName = "slot";
		}
		return entries;
	}

	// A destination row: its name on a background that shows it normal, selected or inactive.
	static GameObject PortalEntryPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("PortalEntry");
		prefab.AddComponent<UIEventListener>();
		UIPortalEntry entry = prefab.AddComponent<UIPortalEntry>();
		EngineHost.LeaveEmpty(entry, "uiPortal");
		entry.normalSpriteName = "portalEntry";
		entry.selectedSpriteName = "portalEntrySelected";
		entry.inactiveSpriteName = "portalEntryInactive";
		entry.imgBackground = prefab.AddComponent<UISprite>();
		entry.portalName = Child<UILabel>(prefab, "portalName", true);
		return prefab;
	}
}
