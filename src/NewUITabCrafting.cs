using UnityEngine;

/// <summary>
/// The crafting tab of the package window.
/// </summary>
public class NewUITabCrafting : NewUITabBase
{
	public UISprite imgCrafting;
	public UISprite imgCraftingTitle;

	public void SetSelectItem(NewUIItemCraftEntry entry)
	{
		throw new System.NotImplementedException();
	}

	public NewUIItemCraftEntry GetCraftEntry(int itemID)
	{
		throw new System.NotImplementedException();
	}
}
