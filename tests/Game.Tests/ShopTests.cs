/*
 * These tests enter a world, zero the balances and open the shop from the HUD. They then buy, sell
 * and restock through clicks on the shop window's paths. Offers are found and checked through
 * world.shop, balances through GlobalData and stacks through the item package. The restock
 * countdown is driven by moving lastRefreshTime back.
 */
using System;
using UnityEngine;
using Xunit;

// The shop: opened from the HUD, offers bought with coins or gems, package items sold for coins,
// the offers restocked for gems or for free when the countdown ends.
public class ShopTests : GameTest
{
	const string Window = "GameUI/uiShop/";
	/// <summary>
	/// Followed by a package index, this names one cell of the shop's package view.
	/// </summary>
	const string PackSlot = Window + "uiShopPackage/itemScrollView/item";

	World Open()
	{
		// The strings, as the loading scene reads them.
		GlobalStringManager.Initialize();
		World world = EnterWorld(1, 0, 5);
		// The balances are zeroed after entering, so each test sets exactly the money it asserts
		// on.
		GlobalData.coins = 0;
		GlobalData.gems = 0;
		// The extra frame lets the opened window draw before the first click.
		Run("click GameUI/uiPlaying/btShop", "frames 1");
		return world;
	}

	static int CoinOffer(World world)
	{
		// Gives the index of the first offer priced in coins, or -1 when there is none.
		return Array.FindIndex(world.shop.sales, s => s.moneyType == MoneyType.Coin);
	}

	static bool Active(string path)
	{
		// activeInHierarchy treats an object under a hidden parent as hidden.
		return EngineHost.Find(path).activeInHierarchy;
	}

	[Fact]
	public void TheShopSellsBuysAndRestocks()
	{
		World world = Open();
		Assert.True(Active("GameUI/uiShop"));
		Assert.False(Active("GameUI/uiPlaying"));

		ItemPackageEntry stack = world.itemPackage.itemEntrys[6];
		int id = stack.id;
		int total = world.itemPackage.GetItemCount(id);
		// This selects package cell 6 and holds the plus button for 200 frames, which raises the
		// sell amount to the whole stack of 140.
		Run("click " + PackSlot + "6/imgBt", "hold " + Window + "btPlus", "frames 200", "release");
		Assert.Equal("x140", Run("get " + Window + "sellTxtNum UILabel.text").Trim());
		// Selling pays 140 times the item's unit price.
		int coins = 140 * Item.GetItemPrice(id);
		Run("click " + Window + "btSell");
		Assert.Equal(coins, GlobalData.coins);
		// Only stack 6 is emptied, so other stacks of the same id keep total - 140.
		Assert.Equal(total - 140, world.itemPackage.GetItemCount(id));
		Assert.True(world.itemPackage.itemEntrys[6].id < 0);

		int index = CoinOffer(world);
		ShopEntry sale = world.shop.GetSaleEntry(index);
		int had = world.itemPackage.GetItemCount(sale.itemID);
		// Setting the balance to the price plus 5 should leave exactly 5 after the purchase.
		GlobalData.coins = sale.price + 5;
		Run("click " + Window + "salesScrollView/sale" + index + "/imgBt");
		Assert.Equal(5, GlobalData.coins);
		Assert.Equal(had + sale.amount, world.itemPackage.GetItemCount(sale.itemID));
		Assert.Contains("imgSoldOut [soldOut]", Run("show " + Window + "salesScrollView/sale" + index));
		Assert.Equal("5", Run("get " + Window + "playerCoins UILabel.text").Trim());

		// A paid restock takes 10 of the 12 gems and puts new offer objects in place, with no
		// sold-out marks.
		GlobalData.gems = 12;
		Run("click " + Window + "btRefresh", "click GameUI/uiPurchaseComfirmation/btConfirm");
		Assert.Equal(2, GlobalData.gems);
		Assert.NotSame(sale, world.shop.GetSaleEntry(index));
		Assert.DoesNotContain("priceBackSoldOut", Run("show " + Window + "salesScrollView"));

		Run("click " + Window + "btClose");
		Assert.False(Active("GameUI/uiShop"));
		Assert.True(Active("GameUI/uiPlaying"));
		Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void AnOfferIsRefusedWithoutTheMoneyAndOnceSoldOut()
	{
		World world = Open();
		int index = CoinOffer(world);
		ShopEntry sale = world.shop.GetSaleEntry(index);
		int had = world.itemPackage.GetItemCount(sale.itemID);
		string button = "click " + Window + "salesScrollView/sale" + index + "/imgBt";
		// Being one coin short refuses the offer. Gems are not used in place of coins, and the
		// offer is not marked sold out.
		GlobalData.coins = sale.price - 1;
		GlobalData.gems = 1000;
		Run(button);
		Assert.Equal(sale.price - 1, GlobalData.coins);
		Assert.Equal(1000, GlobalData.gems);
		Assert.False(sale.isSoldOut);

		GlobalData.coins = sale.price * 2;
		// With twice the price, the first click buys and the second is refused because the offer
		// is sold out, so one price is left.
		Run(button, button);
		Assert.Equal(sale.price, GlobalData.coins);
		Assert.Equal(had + sale.amount, world.itemPackage.GetItemCount(sale.itemID));
		Assert.False(world.shop.BuyFromShop(world.player, index));
		Assert.Equal(sale.price, GlobalData.coins);

		// An offer in gems takes gems only.
		int other = (index + 1) % Shop.SALE_COUNT;
		sale = world.shop.GetSaleEntry(other);
		// After the money type is switched to gems, one gem short is refused, the exact price
		// succeeds, and the coins stay untouched.
		sale.moneyType = MoneyType.Gem;
		GlobalData.gems = sale.price - 1;
		Assert.False(world.shop.BuyFromShop(world.player, other));
		GlobalData.gems = sale.price;
		Assert.True(world.shop.BuyFromShop(world.player, other));
		Assert.Equal(0, GlobalData.gems);
		Assert.Equal(world.shop.GetSaleEntry(index).price, GlobalData.coins);
	}

	[Fact]
	public void APaidRestockNeedsTheGems()
	{
		World world = Open();
		ShopEntry first = world.shop.GetSaleEntry(0);
		GlobalData.gems = 9;
		// Nine gems are one short of the 10 a restock takes, so a toast is logged and the offers
		// stay the same.
		Run("click " + Window + "btRefresh", "click GameUI/uiPurchaseComfirmation/btConfirm");
		Assert.Equal(9, GlobalData.gems);
		Assert.Contains("Toast: You don't have enough Gem !", log);
		Assert.Same(first, world.shop.GetSaleEntry(0));
	}

	[Fact]
	public void TheOffersRestockForFreeWhenTheCountdownEnds()
	{
		World world = Open();
		ShopEntry first = world.shop.GetSaleEntry(0);
		// A couple of frames before the countdown ends leave the offers alone, with between 1 and
		// REFRESH_SECONDS left.
		Run("frames 2");
		Assert.Same(first, world.shop.GetSaleEntry(0));
		Assert.InRange(world.shop.GetLeftTime(), 1, Shop.REFRESH_SECONDS);

		// Backdating the last refresh by a full period makes the next update restock for free. The
		// countdown starts again near full, with 5 seconds of slack.
		world.shop.lastRefreshTime = DateTime.Now.AddSeconds(-Shop.REFRESH_SECONDS);
		Run("frames 2");
		Assert.NotSame(first, world.shop.GetSaleEntry(0));
		Assert.Equal(0, GlobalData.gems);
		Assert.InRange(world.shop.GetLeftTime(), Shop.REFRESH_SECONDS - 5, Shop.REFRESH_SECONDS);
	}
}
