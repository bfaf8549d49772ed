using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The furnace and oven window: recipes, fuel and the queue of one ItemTimedConverter.
/// </summary>
public class NewUIConverter : MonoBehaviour
{
	private const int ITEM_COUNT_X = 5;

	public ItemTimedConverter itemConverter;

	/// <summary>
	/// Set by the tutorial: the fuel button does nothing and the backdrop leaves the fuel list open.
	/// </summary>
	public bool forbidFuel;

	public GameObject ojDialogFuelList;
	public NewUIItemConverterEntry[] uiQueueEntrys;

	/// <summary>
	/// The add button (imgBtAdd) with the selected product on it (imgAdd).
	/// </summary>
	public UISprite imgAdd;
	public UISprite imgBtAdd;
	public UISprite imgClose;
	public UISprite imgFuelButton;

	/// <summary>
	/// The loaded fuel and how many are left.
	/// </summary>
	public UISprite imgFuel;
	public UILabel txtFuelCount;
	public UILabel txtMaterials;

	public GameObject prefabCraftEntry;
	public UIScrollView compoundScrollView;
	public GameObject prefabFuelEntry;
	public UIScrollView fuelScrollView;
	public Vector2 itemPosOffset;

	/// <summary>
	/// The oven bakes the food recipes of the furnace table, the furnace the others.
	/// </summary>
	private bool isOven;
	private List<NewUIItemCraftEntry> craftEntrys = new List<NewUIItemCraftEntry>();
	private NewUIItemCraftEntry selectedEntry;
	private List<NewUIItemPackageEntry> fuelEntrys = new List<NewUIItemPackageEntry>();
	private List<int> fuelIDs = new List<int>();

	/// <summary>
	/// Opens the window on a furnace's or oven's converter in place of the HUD.
	/// </summary>
	public void Show(ItemTimedConverter converter, bool isOven)
	{
		itemConverter = converter;
		this.isOven = isOven;
		MonoInstance<GameSceneController>.instance.uiPlaying.Hide();
		NGUITools.SetActive(gameObject, true);
		HideDialogFuel();
		if (selectedEntry != null)
		{
			selectedEntry.SetUnselected();
			selectedEntry = null;
		}
		imgAdd.spriteName = "";
		RefreshCompounds();
		RefreshFuel();
		RefreshQueue(itemConverter.GetCurrentCompounds());
		RefreshQueuePercentage(itemConverter.GetCurrentCompounds());
	}

	/// <summary>
	/// Closes the window; the converter goes on working.
	/// </summary>
	public void Hide()
	{
		HideDialogFuel();
		NGUITools.SetActive(gameObject, false);
		MonoInstance<GameSceneController>.instance.uiPlaying.Show();
	}

	/// <summary>
	/// The fuel button opens the fuel list, unless the tutorial forbids it.
	/// </summary>
	public void HandleFuelButtonEvent()
	{
		if (!MonoInstance<World>.instance.isTutorial || !forbidFuel)
		{
			MonoInstance<AudioManager>.instance.PlayButtonSound();
			NGUITools.SetActive(ojDialogFuelList, true);
			RefreshFuelList();
		}
	}

	public void HideDialogFuel()
	{
		NGUITools.SetActive(ojDialogFuelList, false);
	}

	public void HandleCompoundSelectEvent(NewUIItemCraftEntry entry)
	{
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		if (selectedEntry != null)
		{
			selectedEntry.SetUnselected();
		}
		selectedEntry = entry;
		entry.SetSelected();
		imgAdd.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[entry.compound.itemTo];
		txtMaterials.text = NewUITabCrafting.GetMaterialText(entry.compound, MonoInstance<World>.instance.itemPackage);
		if (MonoInstance<World>.instance.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.SelectCompound(entry.compound);
		}
	}

	/// <summary>
	/// The add button queues one of the selected recipe, taking its materials from the package.
	/// </summary>
	public void HandleAddCompoundEvent()
	{
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		if (selectedEntry == null || !itemConverter.AddAndUseCompound(selectedEntry.compound))
		{
			return;
		}
		if (MonoInstance<World>.instance.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.AddCompoundToQueue(selectedEntry.compound);
		}
		RefreshCompounds();
		RefreshQueue(itemConverter.GetCurrentCompounds());
		RefreshQueuePercentage(itemConverter.GetCurrentCompounds());
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
	}

	/// <summary>
	/// Loads one of the tapped fuel from the package; another fuel waits until the loaded one is
	/// used up.
	/// </summary>
	public void HandleAddFuelEvent(NewUIItemPackageEntry entry)
	{
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		int index = fuelEntrys.IndexOf(entry);
		ItemPackage package = MonoInstance<World>.instance.itemPackage;
		if (index < 0 || package.GetItemCount(fuelIDs[index]) <= 0)
		{
			return;
		}
		int fuelID = fuelIDs[index];
		if (itemConverter.energyCount > 0 && itemConverter.energyItemId != fuelID)
		{
			return;
		}
		package.RemoveItem(fuelID, 1);
		itemConverter.energyItemId = fuelID;
		itemConverter.energyCount++;
		if (MonoInstance<World>.instance.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.IsFuelOK = true;
		}
		RefreshFuel();
		RefreshFuelList();
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
	}

	/// <summary>
	/// Tapping a queue slot claims its finished products into the package.
	/// </summary>
	public void HandleConverterQueueSelectEvent(NewUIItemConverterEntry entry)
	{
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		if (itemConverter.ClaimAndRemoveCompound(System.Array.IndexOf(uiQueueEntrys, entry)))
		{
			RefreshCompounds();
			RefreshQueue(itemConverter.GetCurrentCompounds());
			RefreshQueuePercentage(itemConverter.GetCurrentCompounds());
			MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
		}
	}

	public NewUIItemCraftEntry GetCraftEntry(int itemID)
	{
		return NewUIItemCraftEntry.Find(craftEntrys, itemID);
	}

	public NewUIItemPackageEntry GetFuelEntry(int itemID)
	{
		InstanceFuelItems();
		int index = fuelIDs.IndexOf(itemID);
		return index < 0 ? null : fuelEntrys[index];
	}

	public void RefreshFuel()
	{
		if (itemConverter.energyCount > 0)
		{
			imgFuel.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[itemConverter.energyItemId];
			txtFuelCount.text = itemConverter.energyCount.ToString();
		}
		else
		{
			imgFuel.spriteName = "";
			txtFuelCount.text = "";
		}
	}

	public void RefreshQueue(List<CompoundBundle> bundles)
	{
		for (int i = 0; i < uiQueueEntrys.Length; i++)
		{
			if (i < bundles.Count)
			{
				uiQueueEntrys[i].SetBundle(bundles[i]);
			}
			else
			{
				uiQueueEntrys[i].SetEmpty(i >= itemConverter.GetActivedQueueCount());
			}
		}
	}

	public void RefreshQueuePercentage(List<CompoundBundle> bundles)
	{
		for (int i = 0; i < bundles.Count && i < uiQueueEntrys.Length; i++)
		{
			uiQueueEntrys[i].imgPercentage.fillAmount = bundles[i].percentage / 10f;
		}
	}

	/// <summary>
	/// Lists the furnace recipes of this converter, each marked by whether the package holds the
	/// materials.
	/// </summary>
	private void RefreshCompounds()
	{
		int count = 0;
		for (int i = 0; i < CompundTable.compoundList.Count; i++)
		{
			Compound c = CompundTable.compoundList[i];
			ItemCommonProperty product = Item.GetItemProperty(c.itemTo);
			if (!c.inFurnace || isOven != (product != null && product.itemType == ItemType.Food))
			{
				continue;
			}
			if (count == craftEntrys.Count)
			{
				NewUIItemCraftEntry entry = NewUIItemCraftEntry.Create(compoundScrollView.gameObject, prefabCraftEntry, count, ITEM_COUNT_X, itemPosOffset);
				entry.imgBt.gameObject.AddComponent<UIConverterCompoundSelectButtonEvent>().uiConverter = this;
				craftEntrys.Add(entry);
			}
			craftEntrys[count].SetCompound(c, itemConverter.IsCompoundOk(c));
			count++;
		}
		for (int i = count; i < craftEntrys.Count; i++)
		{
			NGUITools.SetActive(craftEntrys[i].gameObject, false);
		}
		if (selectedEntry != null)
		{
			txtMaterials.text = NewUITabCrafting.GetMaterialText(selectedEntry.compound, MonoInstance<World>.instance.itemPackage);
		}
		else
		{
			txtMaterials.text = "";
		}
	}

	/// <summary>
	/// Builds a fuel slot for every item that burns, once.
	/// </summary>
	private void InstanceFuelItems()
	{
		if (fuelEntrys.Count > 0)
		{
			return;
		}
		for (int id = 0; id < Item.itemPropertyList.Length; id++)
		{
			if (Item.itemPropertyList[id] != null && Item.itemPropertyList[id].isFuel)
			{
				GameObject go = NGUITools.AddChild(fuelScrollView.gameObject, prefabFuelEntry);
				go.name = "item" + fuelEntrys.Count;
				go.transform.localPosition = new Vector3(itemPosOffset.x * fuelEntrys.Count, 0f, 0f);
				NewUIItemPackageEntry entry = go.GetComponent<NewUIItemPackageEntry>();
				entry.imgBt.gameObject.AddComponent<UIConverterFuelSelectEvent>().uiConverter = this;
				fuelEntrys.Add(entry);
				fuelIDs.Add(id);
			}
		}
	}

	/// <summary>
	/// Each fuel slot shows its item and how many the package holds.
	/// </summary>
	private void RefreshFuelList()
	{
		InstanceFuelItems();
		for (int i = 0; i < fuelEntrys.Count; i++)
		{
			fuelEntrys[i].Show();
			fuelEntrys[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[fuelIDs[i]];
			fuelEntrys[i].txtNum.text = MonoInstance<World>.instance.itemPackage.GetItemCount(fuelIDs[i]).ToString();
		}
	}
}
