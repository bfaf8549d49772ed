using UnityEngine;

/// <summary>
/// The package window holding the inventory tabs, crafting and mounts, with the packages they
/// show.
/// </summary>
public class NewUIPackage : MonoBehaviour
{
	public ItemPackage itemPackage;
	public FlowerPackage flowerPackage;
	public FoodPackage foodPackage;
	public FurnaturePackage furnaturePackage;
	public ToolPackage toolPackage;

	public GameObject buttonMask;
	public UIPanel uiPanelPackage;
	public NewUITabCrafting uiTabCrafting;
	public NewUITabMount uiTabMount;

	public UISprite imgClose;
	public UISprite imgCrafting;
	public UISprite imgCraftingTitle;
	public UISprite imgMount;
	public UISprite imgMountTitle;

	public NewUITabHolder uiTabHolder;

	/// <summary>
	/// The tabs show the world's packages.
	/// </summary>
	void Awake()
	{
		World world = MonoInstance<World>.instance;
		itemPackage = world.itemPackage;
		flowerPackage = world.flowerPackage;
		foodPackage = world.foodPackage;
		furnaturePackage = world.furnaturePackage;
		toolPackage = world.toolPackage;
	}

	/// <summary>
	/// Opening the window shows the tab chosen last.
	/// </summary>
	void OnEnable()
	{
		uiTabHolder.SetSelect(uiTabHolder.currentSelect);
	}

	/// <summary>
	/// Closes the window (its close button) and brings back the playing screen.
	/// </summary>
	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
		MonoInstance<GameSceneController>.instance.uiPlaying.Show();
	}
}
