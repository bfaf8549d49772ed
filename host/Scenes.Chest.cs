using UnityEngine;

// The chest window: the chest's grid above the player's package grid, each laid out from one slot
// prefab, and the close button that gives the screen back to the HUD.
public static partial class Scenes
{
	static UIChest ChestWindow(GameObject ui, NewUIPlaying playing)
	{
		UIChest chest = Child<UIChest>(ui, "uiChest", false);
		GameObject prefab = SlotPrefab<NewUIItemPackageEntry>("ChestItem");
		chest.uiChestPackage = ChestGrid(chest, "uiChestPackage", prefab, 250);
		chest.uiChestPlayerPackage = ChestGrid(chest, "uiChestPlayerPackage", prefab, -100);
		chest.uiChestPackage.otherPackage = chest.uiChestPlayerPackage;
		chest.uiChestPlayerPackage.otherPackage = chest.uiChestPackage;
		chest.imgClose = Child<UISprite>(chest.gameObject, "imgClose", true);
		chest.imgClose.spriteName = "close";
		UIButton close = chest.imgClose.gameObject.AddComponent<UIButton>();
		close.onClick.Add(new EventDelegate(chest, "Hide"));
		close.onClick.Add(new EventDelegate(playing, "Show"));
		return chest;
	}

	// A grid of ten slots a row, its first slot at the given height.
	static UIChestPackage ChestGrid(UIChest chest, string name, GameObject prefab, float top)
	{
		UIChestPackage grid = Child<UIChestPackage>(chest.gameObject, name, true);
		grid.prefabItem = prefab;
		grid.itemCountX = 10;
		grid.itemPosOffset = new Vector2(100, -100);
		grid.firstItemPos = new GameObject("firstItemPos").transform;
		grid.firstItemPos.parent = grid.transform;
		grid.firstItemPos.localPosition = new Vector3(-450, top, 0);
		return grid;
	}

	// A slot prefab: its frame (selected or not), the item's icon button, the count and the
	// durability bar; T is the slot's kind.
	static GameObject SlotPrefab<T>(string name) where T : NewUIItemPackageEntry
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		T entry = prefab.AddComponent<T>();
		entry.normalSpriteName = "slot";
		entry.selectedSpriteName = "slotSelected";
		entry.imgBack = prefab.AddComponent<UISprite>();
		entry.imgBack.spriteName = entry.normalSpriteName;
		entry.imgBt = Child<UISprite>(prefab, "imgBt", true);
		entry.imgBt.gameObject.AddComponent<UIEventListener>();
		entry.txtNum = Child<UILabel>(prefab, "txtNum", true);
		entry.durabilityBar = Child<UIDurabilityBar>(prefab, "durabilityBar", false);
		entry.durabilityBar.imgBar = entry.durabilityBar.gameObject.AddComponent<UISprite>();
		return prefab;
	}
}
