/*
 * Builds the crafting tab inside the package window and the converter window, wiring their sprites
 * to handlers and sharing one recipe-entry prefab between the two lists. Craft must run after the
 * package window exists, because it reads game.uiPackage and that package's tab holder. It appends
 * the new tab to the holder's three parallel arrays and gives both the tab and its button the
 * index of the slot the tab lands in. CraftAppend grows those arrays, and CraftEntryPrefab
 * supplies the recipe slot that both lists are filled from.
 */
using System.Collections.Generic;
using UnityEngine;

// The package window's crafting tab with its button, and the furnace and oven window, with the
// recipe and fuel entry prefabs they fill their lists from.
public static partial class Scenes
{
	static void Craft(GameSceneController game, GameObject ui)
	{
		// One prefab object serves both the crafting tab and the converter, so any change to it
		// shows in both lists.
		GameObject craftEntry = CraftEntryPrefab();
		NewUIPackage package = game.uiPackage;
		NewUITabCrafting tab = Child<NewUITabCrafting>(package.gameObject, "uiTabCrafting", false);
		package.uiTabCrafting = tab;
		tab.prefabItem = craftEntry;
		// The converter below uses the same 100, 100 offset for its list.
		tab.itemPosOffset = new Vector2(100, 100);
		tab.imgCrafting = SpriteChild(tab.gameObject, "imgCrafting", "btCraft", true);
		// Tapping the craft sprite calls the tab's Craft handler.
		tab.imgCrafting.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(tab.Craft));
		tab.imgCraftingTitle = SpriteChild(tab.imgCrafting.gameObject, "imgCraftingTitle", "titleCraft", true);

		// The package's crafting button is a tab button of the package's tab holder.
		NewUITabHolder holder = package.uiTabHolder;
		package.imgCrafting = SpriteChild(package.gameObject, "imgCrafting", "tabCraft", true);
		package.imgCraftingTitle = SpriteChild(package.imgCrafting.gameObject, "imgCraftingTitle", "titleCraft", true);
		GameObject button = package.imgCrafting.gameObject;
		tab.uiTabHolder = holder;
		// The length is read before the append, so the index equals the slot the tab takes: with
		// three tabs already held, the tab gets 3 and lands at uiTabs[3].
		tab.tabIndex = holder.uiTabs.Length;
		// uiTabs, btTabs and TitleName are appended in step, so tabIndex addresses the same tab in
		// all three; they stay aligned only if they had equal lengths beforehand.
		holder.uiTabs = CraftAppend<NewUITabBase>(holder.uiTabs, tab);
		holder.btTabs = CraftAppend(holder.btTabs, button.AddComponent<TabButtonEntry>());
		holder.TitleName = CraftAppend(holder.TitleName, "Crafting");
		button.AddComponent<UIEventListener>();
		// The button's select component carries the same holder and index, so pressing the button
		// picks this tab.
		UIPackageTabButtonEvent select = button.AddComponent<UIPackageTabButtonEvent>();
		select.uiTabHolder = holder;
		select.tabIndex = tab.tabIndex;

		NewUIConverter converter = Child<NewUIConverter>(ui, "uiConverter", false);
		game.uiConverter = converter;
		GameObject go = converter.gameObject;
		converter.prefabCraftEntry = craftEntry;
		converter.prefabFuelEntry = SlotPrefab<NewUIItemPackageEntry>("FuelEntry");
		converter.itemPosOffset = new Vector2(100, 100);
		converter.imgClose = SpriteChild(go, "imgClose", "btClose", true);
		converter.imgClose.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(converter.Hide));
		converter.imgBtAdd = SpriteChild(go, "imgBtAdd", "btAdd", true);
		converter.imgBtAdd.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(converter.HandleAddCompoundEvent));
		converter.imgAdd = SpriteChild(converter.imgBtAdd.gameObject, "imgAdd", "", true);
		converter.imgFuelButton = SpriteChild(go, "imgFuelButton", "btFuel", true);
		converter.imgFuelButton.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(converter.HandleFuelButtonEvent));
		// The fuel list over a backdrop that closes it when tapped.
		converter.ojDialogFuelList = new GameObject("ojDialogFuelList");
		// Parented under the converter and switched off, so the fuel list and its backdrop start
		// hidden along with the window.
		converter.ojDialogFuelList.transform.parent = go.transform;
		converter.ojDialogFuelList.SetActive(false);
		GameObject backdrop = SpriteChild(converter.ojDialogFuelList, "imgBackground", "dialogBack", true).gameObject;
		backdrop.AddComponent<UIEventListener>();
		backdrop.AddComponent<UIConverterFuelBackgroundTouchEvent>();
		converter.fuelScrollView = Child<UIScrollView>(converter.ojDialogFuelList, "fuelScrollView", true);
		// The queue: one slot for each that a converter can unlock (ItemTimedConverter's 11).
		GameObject queue = new GameObject("queue");
		queue.transform.parent = go.transform;
		// The array is fixed at 11 entries, and the loop fills each index from 0 to 10.
		converter.uiQueueEntrys = new NewUIItemConverterEntry[11];
		for (int i = 0; i < converter.uiQueueEntrys.Length; i++)
		{
			NewUIItemConverterEntry entry = Child<NewUIItemConverterEntry>(queue, "queue" + i, true);
			// Entries sit 100 units apart on x: queue0 is at 0 and queue10 is at 1000.
			entry.transform.localPosition = new Vector3(100 * i, 0, 0);
			entry.imgBt = SpriteChild(entry.gameObject, "imgBt", "", true);
			entry.imgBt.gameObject.AddComponent<UIEventListener>();
			entry.imgBt.gameObject.AddComponent<UIConverterQueueSelectButtonEvent>();
			// Each entry keeps its own lock overlay as ojLock.
			entry.ojLock = SpriteChild(entry.gameObject, "ojLock", "lock", true).gameObject;
			converter.uiQueueEntrys[i] = entry;
		}
	}

	/// <summary>
	/// Returns a new array one element longer with item at the end, leaving the input unchanged;
	/// null counts as empty, so CraftAppend(null, x) gives a one-element array.
	/// </summary>
	static T[] CraftAppend<T>(T[] array, T item)
	{
		List<T> list = new List<T>(array ?? new T[0]);
		list.Add(item);
		return list.ToArray();
	}

	// A recipe button: a slot with the grey cover of a recipe whose materials are short.
	static GameObject CraftEntryPrefab()
	{
		GameObject prefab = SlotPrefab<NewUIItemCraftEntry>("CraftEntry");
		// The grey cover is an active child of the prefab, held by the entry component as
		// ojUnavailable.
		prefab.GetComponent<NewUIItemCraftEntry>().ojUnavailable = SpriteChild(prefab, "ojUnavailable", "unavailable", true).gameObject;
		return prefab;
	}
}
