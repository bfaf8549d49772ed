using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The furnace and oven window: recipes, fuel and the queue of one ItemTimedConverter.
/// </summary>
public class NewUIConverter : MonoBehaviour
{
	public ItemTimedConverter itemConverter;

	/// <summary>
	/// Set by the tutorial to keep the fuel list open.
	/// </summary>
	public bool forbidFuel;

	public GameObject ojDialogFuelList;
	public NewUIItemConverterEntry[] uiQueueEntrys;

	public UISprite imgAdd;
	public UISprite imgBtAdd;
	public UISprite imgClose;
	public UISprite imgFuelButton;

	public void Hide()
	{
		throw new System.NotImplementedException();
	}

	public void HideDialogFuel()
	{
		throw new System.NotImplementedException();
	}

	public void HandleCompoundSelectEvent(NewUIItemCraftEntry entry)
	{
		throw new System.NotImplementedException();
	}

	public void HandleAddFuelEvent(NewUIItemPackageEntry entry)
	{
		throw new System.NotImplementedException();
	}

	public void HandleConverterQueueSelectEvent(NewUIItemConverterEntry entry)
	{
		throw new System.NotImplementedException();
	}

	public NewUIItemCraftEntry GetCraftEntry(int itemID)
	{
		throw new System.NotImplementedException();
	}

	public NewUIItemPackageEntry GetFuelEntry(int itemID)
	{
		throw new System.NotImplementedException();
	}

	public void RefreshFuel()
	{
		throw new System.NotImplementedException();
	}

	public void RefreshQueue(List<CompoundBundle> bundles)
	{
		throw new System.NotImplementedException();
	}

	public void RefreshQueuePercentage(List<CompoundBundle> bundles)
	{
		throw new System.NotImplementedException();
	}
}
