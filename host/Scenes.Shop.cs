/*
 * Builds the shop window in code and hooks it to the HUD. The HUD's shop button hides the playing
 * screen and shows the shop. The offers row gets one slot per Shop.SALE_COUNT, laid out in a line,
 * each with a tappable icon and a sold-out cover. The package grid is given one configured slot
 * prefab that it copies for the player's items. The sell, amount, paid restock and close controls
 * all hang off the shop's own GameObject.
 */
using UnityEngine;

// The shop screen: the HUD's shop button, the row of ten offers, the player's package grid to pick
// what to sell, the sell amount buttons, the paid restock and the close button.
public static partial class Scenes
{
	static UIShop ShopWindow(GameObject ui, NewUIPlaying playing)
	{
		UIShop shop = Child<UIShop>(ui, "uiShop", false);
		GameObject go = shop.gameObject;
		// WiredButton wires Hide on the playing screen, and the extra delegate on the same onClick
		// list also calls Show on the shop, so one tap swaps the screens.
		WiredButton(playing.gameObject, "btShop", "SHOP", playing, "Hide").onClick.Add(new EventDelegate(shop, "Show"));
		shop.coinSpriteName = "ui_image_jingbi";
		shop.gemSpriteName = "ui_image_baoshi";

		shop.salesScrollView = Child<UIScrollView>(go, "salesScrollView", true);
		shop.saleItemList = new UIShopSaleItemEntry[Shop.SALE_COUNT];
		for (int i = 0; i < shop.saleItemList.Length; i++)
		{
			UIShopSaleItemEntry sale = Child<UIShopSaleItemEntry>(shop.salesScrollView.gameObject, "sale" + i, true);
			// Slots sit 200 units apart along X, so slot 0 is at 0 and slot 3 is at 600, giving a
			// horizontal row to scroll through.
			sale.transform.localPosition = new Vector3(i * 200, 0, 0);
			sale.normalPriceBackSpriteName = "priceBack";
			sale.soldOutPriceBackSpriteName = "priceBackSoldOut";
			// The icon is the button: a sold-out offer takes no taps.
			sale.imgBt = Child<UISprite>(sale.gameObject, "imgBt", true);
			// The button, the listener and the select event all sit on imgBt, so taps on the icon
			// reach UIShopSaleSelectEvent.
			sale.btIcon = sale.imgBt.gameObject.AddComponent<UIButton>();
			sale.imgBt.gameObject.AddComponent<UIEventListener>();
			sale.imgBt.gameObject.AddComponent<UIShopSaleSelectEvent>();
			sale.imgSoldOut = Child<UISprite>(sale.gameObject, "imgSoldOut", true);
			sale.imgSoldOut.spriteName = "soldOut";
			shop.saleItemList[i] = sale;
		}
		shop.leftArrow = Arrows(go, "leftArrow", UIArrowGroup.ArrowDirection.Left);
		shop.rightArrow = Arrows(go, "rightArrow", UIArrowGroup.ArrowDirection.Right);

		UIShopPackage package = Child<UIShopPackage>(go, "uiShopPackage", true);
		shop.uiShopPackage = package;
		package.itemCountX = 10;
		package.itemPosOffset = new Vector2(100, -100);
		package.firstItemPos = Node(package.gameObject, "firstItemPos").transform;
		package.firstItemPos.localPosition = new Vector3(-450, -50, 0);
		// Only one prefab is built here and stored as prefabItem, so anything added to it below
		// ends up on every slot the grid makes from it.
		GameObject prefab = EngineHost.CreatePrefab("ShopItem");
		NewUIItemPackageEntry entry = Slot(prefab);
		entry.imgBt.gameObject.AddComponent<UIEventListener>();
		UIShopPackageItemSelectEvent select = entry.imgBt.gameObject.AddComponent<UIShopPackageItemSelectEvent>();
		// The select event holds its own slot entry, which tells a tap which item was picked.
		select.itemEntry = entry;
		// The grid sets its own when it makes the slot.
		EngineHost.LeaveEmpty(select, "uiShopPackage");
		package.prefabItem = prefab;

		// The sell button calls SellItem on the shop by name, and the plus and minus buttons
		// change the amount that gets sold.
		WiredButton(go, "btSell", "SELL", shop, "SellItem");
		SellAmountButton(go, "btPlus", "+", UIShopChangeSellAmountButtonEvent.ChangeType.Plus);
		SellAmountButton(go, "btMinus", "-", UIShopChangeSellAmountButtonEvent.ChangeType.Minus);
		UIShopRefreshSalesButtonEvent refresh = Child<UIShopRefreshSalesButtonEvent>(go, "btRefresh", true);
		refresh.gameObject.AddComponent<UIEventListener>();
		refresh.gameObject.AddComponent<UILabel>().text = "REFRESH";
		// Restocking the offers costs 10 gems.
		refresh.price = 10;
		refresh.moneyType = MoneyType.Gem;
		WiredButton(go, "btClose", "CLOSE", shop, "HandleExitEvent");
		return shop;
	}

	// Four arrow sprites, one of them lit in turn.
	static UIArrowGroup Arrows(GameObject shop, string name, UIArrowGroup.ArrowDirection direction)
	{
		// Each group has exactly four sprites, named arrow0 to arrow3, and all of them start with
		// the unlit sprite.
		UIArrowGroup arrows = Child<UIArrowGroup>(shop, name, true);
		arrows.direction = direction;
		arrows.shiftSpeed = 0.2f;
		arrows.highLightArrowSpriteName = "arrowHighlight";
		arrows.normalArrowSpriteName = "arrow";
		arrows.imgArrowGroup = new UISprite[4];
		for (int i = 0; i < arrows.imgArrowGroup.Length; i++)
		{
			arrows.imgArrowGroup[i] = Child<UISprite>(arrows.gameObject, "arrow" + i, true);
			arrows.imgArrowGroup[i].spriteName = arrows.normalArrowSpriteName;
		}
		return arrows;
	}

	static void SellAmountButton(GameObject shop, string name, string caption, UIShopChangeSellAmountButtonEvent.ChangeType type)
	{
		// The event component sits on the button object itself, with a listener and a caption
		// label beside it.
		UIShopChangeSellAmountButtonEvent button = Child<UIShopChangeSellAmountButtonEvent>(shop, name, true);
		button.gameObject.AddComponent<UIEventListener>();
		button.gameObject.AddComponent<UILabel>().text = caption;
		button.changeType = type;
	}
}
