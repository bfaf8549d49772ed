using System.Collections.Generic;
using UnityEngine;

// The package window's crafting tab with its button, and the furnace and oven window, with the
// recipe and fuel entry prefabs they fill their lists from.
public static partial class Scenes
{
	static void Craft(GameSceneController game, GameObject ui)
	{
		GameObject craftEntry = CraftEntryPrefab();
		NewUIPackage package = game.uiPackage;
		NewUITabCrafting tab = Child<NewUITabCrafting>(package.gameObject, "uiTabCrafting", false);
		package.uiTabCrafting = tab;
		tab.prefabItem = craftEntry;
		tab.itemPosOffset = new Vector2(100, 100);
		tab.imgCrafting = CraftSprite(tab.gameObject, "imgCrafting", "btCraft");
		tab.imgCrafting.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(tab.Craft));
		tab.imgCraftingTitle = CraftSprite(tab.imgCrafting.gameObject, "imgCraftingTitle", "titleCraft");

		// The package's crafting button is a tab button of the package's tab holder.
		NewUITabHolder holder = package.uiTabHolder;
		package.imgCrafting = CraftSprite(package.gameObject, "imgCrafting", "tabCraft");
		package.imgCraftingTitle = CraftSprite(package.imgCrafting.gameObject, "imgCraftingTitle", "titleCraft");
		GameObject button = package.imgCrafting.gameObject;
		tab.uiTabHolder = holder;
		tab.tabIndex = holder.uiTabs.Length;
		holder.uiTabs = CraftAppend<NewUITabBase>(holder.uiTabs, tab);
		holder.btTabs = CraftAppend(holder.btTabs, button.AddComponent<TabButtonEntry>());
		holder.TitleName = CraftAppend(holder.TitleName, "Crafting");
		button.AddComponent<UIEventListener>();
		UIPackageTabButtonEvent select = button.AddComponent<UIPackageTabButtonEvent>();
		select.uiTabHolder = holder;
		select.tabIndex = tab.tabIndex;

		NewUIConverter converter = Child<NewUIConverter>(ui, "uiConverter", false);
		game.uiConverter = converter;
		GameObject go = converter.gameObject;
		converter.prefabCraftEntry = craftEntry;
		converter.prefabFuelEntry = FuelEntryPrefab();
		converter.itemPosOffset = new Vector2(100, 100);
		converter.imgClose = CraftSprite(go, "imgClose", "btClose");
		converter.imgClose.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(converter.Hide));
		converter.imgBtAdd = CraftSprite(go, "imgBtAdd", "btAdd");
		converter.imgBtAdd.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(converter.HandleAddCompoundEvent));
		converter.imgAdd = CraftSprite(converter.imgBtAdd.gameObject, "imgAdd", "");
		converter.imgFuelButton = CraftSprite(go, "imgFuelButton", "btFuel");
		converter.imgFuelButton.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(converter.HandleFuelButtonEvent));
		// The fuel list over a backdrop that closes it when tapped.
		converter.ojDialogFuelList = new GameObject("ojDialogFuelList");
		converter.ojDialogFuelList.transform.parent = go.transform;
		converter.ojDialogFuelList.SetActive(false);
		GameObject backdrop = CraftSprite(converter.ojDialogFuelList, "imgBackground", "dialogBack").gameObject;
		backdrop.AddComponent<UIEventListener>();
		backdrop.AddComponent<UIConverterFuelBackgroundTouchEvent>();
		converter.fuelScrollView = Child<UIScrollView>(converter.ojDialogFuelList, "fuelScrollView", true);
		// The queue: one slot for each that a converter can unlock (ItemTimedConverter's 11).
		GameObject queue = new GameObject("queue");
		queue.transform.parent = go.transform;
		converter.uiQueueEntrys = new NewUIItemConverterEntry[11];
		for (int i = 0; i < converter.uiQueueEntrys.Length; i++)
		{
			NewUIItemConverterEntry entry = Child<NewUIItemConverterEntry>(queue, "queue" + i, true);
			entry.transform.localPosition = new Vector3(100 * i, 0, 0);
			entry.imgBt = CraftSprite(entry.gameObject, "imgBt", "");
			entry.imgBt.gameObject.AddComponent<UIEventListener>();
			entry.imgBt.gameObject.AddComponent<UIConverterQueueSelectButtonEvent>();
			entry.ojLock = CraftSprite(entry.gameObject, "ojLock", "lock").gameObject;
			converter.uiQueueEntrys[i] = entry;
		}
	}

	static UISprite CraftSprite(GameObject parent, string name, string spriteName)
	{
		UISprite sprite = Child<UISprite>(parent, name, true);
		sprite.spriteName = spriteName;
		return sprite;
	}

	static T[] CraftAppend<T>(T[] array, T item)
	{
		List<T> list = new List<T>(array ?? new T[0]);
		list.Add(item);
		return list.ToArray();
	}

	// A recipe button: its back, the product's icon (the button) and count, and the grey cover of
	// a recipe whose materials are short.
	static GameObject CraftEntryPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("CraftEntry");
		NewUIItemCraftEntry entry = prefab.AddComponent<NewUIItemCraftEntry>();
		entry.normalSpriteName = "slot";
		entry.selectedSpriteName = "slotSelected";
		entry.imgBack = prefab.AddComponent<UISprite>();
		entry.imgBack.spriteName = entry.normalSpriteName;
		entry.imgBt = CraftSprite(prefab, "imgBt", "");
		entry.imgBt.gameObject.AddComponent<UIEventListener>();
		entry.txtNum = Child<UILabel>(prefab, "txtNum", true);
		entry.ojUnavailable = CraftSprite(prefab, "ojUnavailable", "unavailable").gameObject;
		return prefab;
	}

	// A fuel slot: the item's icon (the button) and how many the package holds.
	static GameObject FuelEntryPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("FuelEntry");
		NewUIItemPackageEntry entry = prefab.AddComponent<NewUIItemPackageEntry>();
		entry.normalSpriteName = "slot";
		entry.selectedSpriteName = "slotSelected";
		entry.imgBack = prefab.AddComponent<UISprite>();
		entry.imgBack.spriteName = entry.normalSpriteName;
		entry.imgBt = CraftSprite(prefab, "imgBt", "");
		entry.imgBt.gameObject.AddComponent<UIEventListener>();
		entry.txtNum = Child<UILabel>(prefab, "txtNum", true);
		return prefab;
	}
}
