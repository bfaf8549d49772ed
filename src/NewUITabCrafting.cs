using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The crafting tab of the package window: the bag recipes, or the workbench recipes when the
/// crafting table opened it. The selected recipe is made from the item package's materials with
/// the craft button (imgCrafting).
/// </summary>
public class NewUITabCrafting : NewUITabBase
{
	private const int ITEM_COUNT_X = 5;

	/// <summary>
	/// The craft button and its title.
	/// </summary>
	public UISprite imgCrafting;
	public UISprite imgCraftingTitle;

	/// <summary>
	/// The package's tab holder and this tab's index in it, which the crafting table selects.
	/// </summary>
	public NewUITabHolder uiTabHolder;
	public int tabIndex;

	public GameObject prefabItem;
	public UIScrollView itemScrollView;
	public Vector2 itemPosOffset;
	public UILabel txtMaterials;

	/// <summary>
	/// True while the tab shows the workbench recipes; it is cleared when the tab closes.
	/// </summary>
	public bool isWorkbench;

	private List<NewUIItemCraftEntry> craftEntrys = new List<NewUIItemCraftEntry>();
	private NewUIItemCraftEntry selectedEntry;
	private ItemConverter converter;

	/// <summary>
	/// Opens the package on this tab with the workbench recipes (the crafting table's tap).
	/// </summary>
	public void ShowWorkbench()
	{
		isWorkbench = true;
		MonoInstance<GameSceneController>.instance.uiPlaying.ShowUIPackage();
		uiTabHolder.SetSelect(tabIndex);
	}

	public override void Show()
	{
		base.Show();
		converter = new ItemConverter(MonoInstance<World>.instance.itemPackage);
		if (selectedEntry != null)
		{
			selectedEntry.SetUnselected();
			selectedEntry = null;
		}
		Refresh();
	}

	void OnDisable()
	{
		isWorkbench = false;
	}

	public void SetSelectItem(NewUIItemCraftEntry entry)
	{
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		if (selectedEntry != null)
		{
			selectedEntry.SetUnselected();
		}
		selectedEntry = entry;
		entry.SetSelected();
		if (MonoInstance<World>.instance.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.SelectCompound(entry.compound);
		}
		txtMaterials.text = GetMaterialText(entry.compound, MonoInstance<World>.instance.itemPackage);
	}

	/// <summary>
	/// Makes the selected recipe: its materials leave the package and the product goes in. Nothing
	/// changes while a material is short.
	/// </summary>
	public void Craft()
	{
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		if (selectedEntry == null || !converter.IsCompoundOk(selectedEntry.compound))
		{
			return;
		}
		Compound c = selectedEntry.compound;
		if (MonoInstance<World>.instance.itemPackage.CheckPackageCapacityForAddItem(c.itemTo, c.itemToCount) > 0)
		{
			MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_package_full"]);
			return;
		}
		converter.UseMaterials(c);
		converter.ClaimResult(c);
		Refresh();
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
	}

	public NewUIItemCraftEntry GetCraftEntry(int itemID)
	{
		return NewUIItemCraftEntry.Find(craftEntrys, itemID);
	}

	/// <summary>
	/// Lists the recipes of the bag or the workbench, each marked by whether it can be made now.
	/// </summary>
	private void Refresh()
	{
		int count = 0;
		for (int i = 0; i < CompundTable.compoundList.Count; i++)
		{
			Compound c = CompundTable.compoundList[i];
			if (isWorkbench ? !c.inWorkbench : !c.inBag)
			{
				continue;
			}
			if (count == craftEntrys.Count)
			{
				NewUIItemCraftEntry entry = NewUIItemCraftEntry.Create(itemScrollView.gameObject, prefabItem, count, ITEM_COUNT_X, itemPosOffset);
				entry.imgBt.gameObject.AddComponent<UICompoundSelectButtonEvent>().uiTabCrafting = this;
				craftEntrys.Add(entry);
			}
			craftEntrys[count].SetCompound(c, converter.IsCompoundOk(c));
			count++;
		}
		for (int i = count; i < craftEntrys.Count; i++)
		{
			NGUITools.SetActive(craftEntrys[i].gameObject, false);
		}
		txtMaterials.text = selectedEntry == null ? "" : GetMaterialText(selectedEntry.compound, MonoInstance<World>.instance.itemPackage);
	}

	/// <summary>
	/// The materials of a recipe with what the package holds, e.g. "Wood plank 3/2".
	/// </summary>
	public static string GetMaterialText(Compound c, ItemPackage package)
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		for (int i = 0; i < c.materialIDs.Length; i++)
		{
			ItemCommonProperty property = Item.GetItemProperty(c.materialIDs[i]);
			text.Append(i > 0 ? ", " : "").Append(property == null ? c.materialIDs[i].ToString() : property.description.name);
			text.Append(' ').Append(package.GetItemCount(c.materialIDs[i])).Append('/').Append(c.materialCounts[i]);
		}
		return text.ToString();
	}
}
