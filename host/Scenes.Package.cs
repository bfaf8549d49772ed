using System.Reflection;
using UnityEngine;

// The package window: the package button of the HUD, the tab holder with a button for each tab,
// the five storage tabs, the equip tab with the player model, and the armour the player wears.
public static partial class Scenes
{
	static readonly string[] TabNames = { "Items", "Tools", "Food", "Flowers", "Furniture", "Equip", "Mounts", "Skills" };

	static NewUIPackage Package(GameObject ui, GameSceneController game, EntityPlayer player)
	{
		NewUIPackage package = Child<NewUIPackage>(ui, "uiPackage", false);
		GameObject go = package.gameObject;
		GameObject btPackage = Child<UIEventListener>(game.uiPlaying.gameObject, "btPackage", true).gameObject;
		btPackage.AddComponent<UIPackageButtonEvent>().uiPlaying = game.uiPlaying;
		game.uiPlaying.btPackage = btPackage;
		package.imgClose = Child<UISprite>(go, "imgClose", true);
		package.imgClose.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(package, "Hide"));

		GameObject prefab = EngineHost.CreatePrefab("ItemPackageEntry");
		Route(Slot(prefab).imgBt.gameObject.AddComponent<UIPackageItemSelectEvent>(), null);
		prefab.GetComponent<NewUIItemPackageEntry>().imgBt.gameObject.AddComponent<UIEventListener>();

		game.newUITabItems = Storage<NewUITabItems>(go, "newUITabItems");
		game.newUITabItems.prefabItem = prefab;
		game.newUITabItems.shortPackageItems = QuickBar(game.newUITabItems);
		game.newUITabTool = Storage<NewUITabTool>(go, "newUITabTool");
		game.newUITabTool.prefabItem = prefab;
		game.newUITabTool.shortPackageItems = QuickBar(game.newUITabTool);
		game.newUITabFood = Storage<NewUITabFood>(go, "newUITabFood");
		game.newUITabFood.prefabItem = prefab;
		game.newUITabFood.shortPackageItems = QuickBar(game.newUITabFood);
		game.newUITabFlower = Storage<NewUITabFlower>(go, "newUITabFlower");
		game.newUITabFlower.prefabItem = prefab;
		game.newUITabFlower.shortPackageItems = QuickBar(game.newUITabFlower);
		game.newUITabFurniture = Storage<NewUITabFurniture>(go, "newUITabFurniture");
		game.newUITabFurniture.prefabItem = prefab;
		game.newUITabFurniture.shortPackageItems = QuickBar(game.newUITabFurniture);

		ArmorManager armor = player.gameObject.AddComponent<ArmorManager>();
		player.armorManager = armor;
		armor.uiPlayerStatus = game.uiPlaying.objPlayerStatus.GetComponent<NewUIPlayerStatus>();
		NewUITabEquip equip = Equip(go, armor);
		package.uiTabMount = Mounts(go, game);

		NewUITabHolder holder = Child<NewUITabHolder>(go, "uiTabHolder", true);
		package.uiTabHolder = holder;
		holder.uiTabs = new NewUITabBase[] { game.newUITabItems, game.newUITabTool, game.newUITabFood, game.newUITabFlower,
			game.newUITabFurniture, equip, package.uiTabMount, SkillTab(go) };
		holder.TitleName = TabNames;
		holder.btTabs = new TabButtonEntry[TabNames.Length];
		for (int i = 0; i < TabNames.Length; i++)
		{
			TabButtonEntry tab = Child<TabButtonEntry>(holder.gameObject, "tab" + TabNames[i], true);
			tab.normalSpriteName = "tab";
			tab.selectedSpriteName = "tabSelected";
			tab.imgTab = tab.gameObject.AddComponent<UISprite>();
			tab.ojLock = Child<UISprite>(tab.gameObject, "ojLock", false).gameObject;
			tab.gameObject.AddComponent<UIEventListener>();
			UIPackageTabButtonEvent button = tab.gameObject.AddComponent<UIPackageTabButtonEvent>();
			button.uiTabHolder = holder;
			button.tabIndex = i;
			holder.btTabs[i] = tab;
		}
		return package;
	}

	// A storage tab: a grid of seven columns, with the button that buys one more slot after the
	// last slot.
	static T Storage<T>(GameObject package, string name) where T : NewUITabBase
	{
		T tab = Child<T>(package, name, false);
		typeof(T).GetField("itemPosOffset").SetValue(tab, new Vector2(80, -80));
		UIButton expand = Child<UIButton>(tab.gameObject, "ojAddItemPackage", true);
		expand.onClick.Add(new EventDelegate(tab, "ExpandInventory"));
		return tab;
	}

	// The tab's copy of the quick bar: tapping a slot picks it as the place for the next item.
	static NewUIItemPackageEntry[] QuickBar(NewUITabBase tab)
	{
		GameObject bar = Node(tab.gameObject, "shortPackage");
		NewUIItemPackageEntry[] entries = new NewUIItemPackageEntry[ItemPackage.SHORT_BAR_COUNT];
		for (int i = 0; i < entries.Length; i++)
		{
			entries[i] = Slot(Node(bar, "item" + i));
			entries[i].imgBack.gameObject.AddComponent<UIEventListener>();
			UIPackageItemSelectEvent select = entries[i].imgBack.gameObject.AddComponent<UIPackageItemSelectEvent>();
			select.itemEntry = entries[i];
			Route(select, tab.GetType());
		}
		return entries;
	}

	// A slot: frame, icon, count and durability bar.
	static NewUIItemPackageEntry Slot(GameObject go)
	{
		NewUIItemPackageEntry entry = go.AddComponent<NewUIItemPackageEntry>();
		entry.normalSpriteName = "slot";
		entry.selectedSpriteName = "slotSelected";
		entry.imgBack = Child<UISprite>(go, "imgBack", true);
		entry.imgBack.spriteName = entry.normalSpriteName;
		entry.imgBt = Child<UISprite>(go, "imgBt", false);
		entry.txtNum = Child<UILabel>(go, "txtNum", false);
		entry.durabilityBar = Child<UIDurabilityBar>(go, "durabilityBar", false);
		entry.durabilityBar.imgBar = entry.durabilityBar.gameObject.AddComponent<UISprite>();
		return entry;
	}

	// A slot's tap goes to its own tab only: the other tab references stay empty (a grid slot's
	// tab sets its own when it makes the slot).
	static void Route(UIPackageItemSelectEvent select, System.Type tab)
	{
		foreach (FieldInfo field in typeof(UIPackageItemSelectEvent).GetFields())
		{
			if (typeof(NewUITabBase).IsAssignableFrom(field.FieldType) && field.FieldType != tab)
			{
				EngineHost.LeaveEmpty(select, field.Name);
			}
		}
	}

	// The equip tab: the five worn slots (a tap picks the slot, a second tap takes its armour off),
	// the list of the package's armour for the picked slot, and the player model that a drag turns.
	static NewUITabEquip Equip(GameObject package, ArmorManager armor)
	{
		NewUITabEquip equip = Child<NewUITabEquip>(package, "uiTabEquip", false);
		equip.armorManager = armor;
		equip.offset = new Vector2(200, -80);
		equip.shadowRenderer = Child<MeshRenderer>(equip.gameObject, "shadow", true);
		equip.equipedArmor = new NewUIItemPackageEntry[5];
		for (int i = 0; i < equip.equipedArmor.Length; i++)
		{
			equip.equipedArmor[i] = Slot(Node(equip.gameObject, "armor" + i));
			equip.equipedArmor[i].imgBack.gameObject.AddComponent<UIEventListener>();
			equip.equipedArmor[i].imgBack.gameObject.AddComponent<UIEquipTypeSelectEvent>();
		}
		equip.armorPackage = new NewUIItemPackageEntry[0];
		GameObject row = EngineHost.CreatePrefab("ArmorItemEntry");
		NewUIItemPackageEntry entry = Slot(row);
		entry.imgBack.gameObject.AddComponent<UIEventListener>();
		EngineHost.LeaveEmpty(entry.imgBack.gameObject.AddComponent<UIEquipArmorSelectEvent>(), "uiTabEquip");
		equip.armorItemPrefab = row;

		// The model: a part for each slot that shows the worn armour's material.
		UIEquipShowStatusEvent model = Child<UIEquipShowStatusEvent>(equip.gameObject, "model", true);
		model.gameObject.AddComponent<UIEventListener>();
		model.speed = 1;
		model.target = Node(equip.gameObject, "playerModel").transform;
		EquipMaterialController look = model.target.gameObject.AddComponent<EquipMaterialController>();
		armor.equipMaterialController = look;
		look.armorRenderers = new Renderer[5];
		for (int i = 0; i < look.armorRenderers.Length; i++)
		{
			look.armorRenderers[i] = Child<MeshRenderer>(look.gameObject, "part" + i, true);
			look.armorRenderers[i].enabled = false;
		}
		look.materials = new Material[MATERIAL_COUNT];
		for (int i = 0; i < look.materials.Length; i++)
		{
			look.materials[i] = new Material(Shader.Find("Diffuse"));
			look.materials[i].name = "armor" + i;
		}
		return equip;
	}

	// The dialog that asks before coins or gems are spent (one more package slot); it is not the
	// shop's.
	static UIPurchaseComfirmation PurchaseConfirmation(GameObject ui)
	{
		UIPurchaseComfirmation confirmation = Child<UIPurchaseComfirmation>(ui, "uiPurchaseComfirmation", false);
		EngineHost.LeaveEmpty(confirmation, "uiShop");
		confirmation.uiPurchaseComfirmation = confirmation.gameObject;
		confirmation.coinSpriteName = "ui_image_jingbi";
		confirmation.gemSpriteName = "ui_image_baoshi";
		WiredButton(confirmation.gameObject, "btConfirm", "OK", confirmation, "OnComfirm");
		WiredButton(confirmation.gameObject, "btCancel", "CANCEL", confirmation, "Hide");
		return confirmation;
	}

	// The rows of Item_Material (one for each item material value).
	const int MATERIAL_COUNT = 10;

	static GameObject Node(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
