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

	public void Hide()
	{
		throw new System.NotImplementedException();
	}
}
