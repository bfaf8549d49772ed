using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's ten offers, restocked on a timer, and buying and selling against the player's money.
/// The offers are the items that UIItemIconFactory gives a pack price and count; bought items go
/// to the item package, which the shop screen shows.
/// </summary>
public class Shop
{
	public const int SALE_COUNT = 10;

	/// <summary>
	/// Seconds between two free restocks.
	/// </summary>
	public const int REFRESH_SECONDS = 60 * 60;

	/// <summary>
	/// One offer in GEM_CHANCE is priced in gems, at the coin packs' rate of 100 coins a gem.
	/// </summary>
	private const int GEM_CHANCE = 5;
	private const int COINS_PER_GEM = 100;

	public ShopEntry[] sales = new ShopEntry[SALE_COUNT];

	public DateTime lastRefreshTime;

	public Shop()
	{
		lastRefreshTime = DateTime.Now;
		RefreshSales();
	}

	/// <summary>
	/// Buys offer index: refused when sold out, when the money is short or when the package cannot
	/// take it all.
	/// </summary>
	public bool BuyFromShop(EntityPlayer player, int index)
	{
		ShopEntry entry = sales[index];
		if (entry.isSoldOut)
		{
			return false;
		}
		int money = entry.moneyType == MoneyType.Coin ? GlobalData.coins : GlobalData.gems;
		if (money < entry.price)
		{
			HomeKey.showToast("You don't have enough " + entry.moneyType.ToString() + " !");
			return false;
		}
		ItemPackage package = MonoInstance<World>.instance.itemPackage;
		if (package.CheckPackageCapacityForAddItem(entry.itemID, entry.amount) > 0)
		{
			MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_package_full"]);
			return false;
		}
		if (entry.moneyType == MoneyType.Coin)
		{
			GlobalData.coins -= entry.price;
		}
		else
		{
			GlobalData.gems -= entry.price;
		}
		package.AddItem(entry.itemID, entry.amount);
		entry.isSoldOut = true;
		return true;
	}

	/// <summary>
	/// Takes up to count from the package entry and pays its item price in coins for each one.
	/// An entry sold to the last one is left empty.
	/// </summary>
	public void SellToShop(EntityPlayer player, ItemPackageEntry itemEntry, int count)
	{
		int id = itemEntry.id;
		int sold = MonoInstance<World>.instance.itemPackage.RemoveItem(itemEntry, count);
		GlobalData.coins += sold * Item.GetItemPrice(id);
		if (itemEntry.count <= 0)
		{
			itemEntry.id = -1;
		}
	}

	/// <summary>
	/// Ten new offers, each a different priced item; the countdown is left as it is.
	/// </summary>
	public void RefreshSales()
	{
		List<TextureIDEntry> priced = new List<TextureIDEntry>();
		foreach (TextureIDEntry icon in MonoInstance<UIItemIconFactory>.instance.textureIDEntrys)
		{
			if (icon.Prices > 0)
			{
				priced.Add(icon);
			}
		}
		for (int i = 0; i < SALE_COUNT; i++)
		{
			int pick = UnityEngine.Random.Range(i, priced.Count);
			TextureIDEntry icon = priced[pick];
			priced[pick] = priced[i];
			priced[i] = icon;

			ShopEntry entry = new ShopEntry();
			entry.itemID = icon.id;
			entry.amount = Mathf.Max(1, icon.count);
			if (UnityEngine.Random.Range(0, GEM_CHANCE) == 0)
			{
				entry.moneyType = MoneyType.Gem;
				entry.price = Mathf.Max(1, icon.Prices / COINS_PER_GEM);
			}
			else
			{
				entry.moneyType = MoneyType.Coin;
				entry.price = icon.Prices;
			}
			sales[i] = entry;
		}
	}

	public ShopEntry GetSaleEntry(int index)
	{
		return sales[index];
	}

	/// <summary>
	/// Seconds until the next free restock, 0 once it is due.
	/// </summary>
	public int GetLeftTime()
	{
		return Mathf.Max(0, REFRESH_SECONDS - (int)(DateTime.Now - lastRefreshTime).TotalSeconds);
	}

	public void ResetLastRefreshTime()
	{
		lastRefreshTime = DateTime.Now;
	}
}
