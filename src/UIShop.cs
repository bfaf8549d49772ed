/*
 * In-game shop screen showing Shop.SALE_COUNT sale slots from the World's shop, the player's
 * package for selling, and the coin and gem balances. Show fetches the shop and player that
 * buying, selling and Update work with, so it runs before the screen is used. Selling works on one
 * chosen package entry, with an amount from 1 up to that entry's count, priced at amount times the
 * item price. Every frame, Update shows or hides the scroll arrows based on the list's position
 * and redraws the countdown to the next restock. When the countdown reaches zero, it restocks.
 */
using UnityEngine;

public class UIShop : MonoBehaviour
{
    private const string SOLD_OUT_TEXT = "SOLD OUT";

    private const int MIN_SELL_AMOUNT = 1;

    public UIShopPackage uiShopPackage;

    public UIShopSaleItemEntry[] saleItemList;

    public UISprite sellImgIcon;

    public UILabel sellTxtNum;

    public UILabel sellPrice;

    public UILabel playerCoins;

    public UILabel playerGems;

    public UIScrollView salesScrollView;

    public UIPanel salesScrollViewPanel;

    /// <summary>
    /// Extra scroll distance, past the clip softness, at which the sales list counts as scrolled to
    /// its end.
    /// </summary>
    public float salesScrollExtWidth = 500.0f;

    public UIArrowGroup leftArrow;

    public UIArrowGroup rightArrow;

    public string coinSpriteName;

    public string gemSpriteName;

    public UILabel leftTime;

    private Shop shop;

    private EntityPlayer player;

    private ItemPackageEntry sellItemEntry;

    /// <summary>
    /// Kept between MIN_SELL_AMOUNT and the chosen entry's count by the plus and minus handlers.
    /// </summary>
    private int sellAmount;

    //This is a StringBuilder to build the countdown for the next refresh
    private System.Text.StringBuilder sbLeftTime;

    //The last display in seconds
    private int lastLeftSeconds = -1;

    private void Awake()
    {
        sbLeftTime = new System.Text.StringBuilder(20);
    }

    /// <summary>
    /// Buy item from the sales.
    /// </summary>
    /// <param name="saleEntry">Sale entry.</param>
    public void BuyItem(UIShopSaleItemEntry saleEntry)
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        // Finds the slot index of the clicked entry; the views refresh only when BuyFromShop
        // reports success.
        for (int i = 0; i < Shop.SALE_COUNT; ++i)
        {
            if (saleEntry == saleItemList[i])
            {
                if (shop.BuyFromShop(player, i))
                {
                    RefreshSales();
                    uiShopPackage.RefreshPackage();
                    RefreshMoney();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Clears the sell item.
    /// </summary>
    public void ClearSellItem()
    {
        sellItemEntry = null;
        sellAmount = MIN_SELL_AMOUNT;
        sellImgIcon.enabled = false;
        sellTxtNum.enabled = false;
        sellPrice.text = "0";
    }

    public void HandleExitEvent()
    {
        Hide();
        MonoInstance<GameSceneController>.instance.uiPlaying.Show();
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void MinusSellAmount()
    {
        // Needs a chosen item with a non-negative id; at amount 1 the minus button does nothing.
        if (sellItemEntry != null && sellItemEntry.id >= 0 && sellAmount > MIN_SELL_AMOUNT)
        {
            sellAmount -= 1;
            sellTxtNum.text = "x" + sellAmount.ToString();
            // With an item price of 15 and amount 3, the label shows 45.
            sellPrice.text = (sellAmount * Item.GetItemPrice(sellItemEntry.id)).ToString();
        }
    }

    public void PlusSellAmount()
    {
        // Capped by the entry's count: with 3 items held, the amount stops at 3.
        if (sellItemEntry != null && sellItemEntry.id >= 0 && sellAmount < sellItemEntry.count)
        {
            sellAmount += 1;
            sellTxtNum.text = "x" + sellAmount.ToString();
            sellPrice.text = (sellAmount * Item.GetItemPrice(sellItemEntry.id)).ToString();
        }
    }

    public void RefreshMoney()
    {
        playerCoins.text = GlobalData.coins.ToString();
        playerGems.text = GlobalData.gems.ToString();
    }

    public void RefreshSales(bool refreshItems = false)
    {
        // Only a forced refresh restocks the shop and scrolls the list back; otherwise the slots
        // are just redrawn from current shop data.
        if (refreshItems)
        {

            shop.RefreshSales();
            salesScrollView.ResetPosition();
        }
        for (int i = 0; i < Shop.SALE_COUNT; ++i)
        {
            ShopEntry saleEntry = shop.GetSaleEntry(i);

            // The sale's itemID indexes the icon factory's sprite list directly.
            saleItemList[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[saleEntry.itemID];

            saleItemList[i].txtNum.text = "x" + saleEntry.amount;
            saleItemList[i].imgPrice.spriteName = saleEntry.moneyType == MoneyType.Coin ? coinSpriteName : gemSpriteName;
            saleItemList[i].txtPrice.text = saleEntry.price.ToString();
            if (saleEntry.isSoldOut)
            {
                saleItemList[i].ShowSoldOut();
            }
            else
            {
                saleItemList[i].HideSoldOut();
            }
        }
    }

    /// <summary>
    /// Whether the sales scroll view have already touch the bounds
    /// </summary>
    private bool SalesScrollBegin()
    {
        // Being within 20 units of the left clip edge counts as the beginning, so the left arrow
        // hides slightly before the exact bound.
        return salesScrollView.transform.localPosition.x >= salesScrollViewPanel.clipSoftness.x - 20.0f;
    }

    private bool SalesScrollEnd()
    {
        // The end bound is the clip softness plus salesScrollExtWidth to the left, with the same
        // 20-unit tolerance: with softness 10 and width 500, the list ends at x <= -490.
        return salesScrollView.transform.localPosition.x <= -salesScrollViewPanel.clipSoftness.x - salesScrollExtWidth + 20.0f;
    }

    public void SellItem()
    {
        if (sellItemEntry != null && sellItemEntry.id >= 0)
        {
            shop.SellToShop(player, sellItemEntry, sellAmount);
            // The entry is checked again after the sale. If it still holds a non-negative id, the
            // amount resets to 1; otherwise the sell slot is cleared.
            if (sellItemEntry != null && sellItemEntry.id >= 0)
            {
                sellAmount = MIN_SELL_AMOUNT;
                sellTxtNum.text = "x" + sellAmount.ToString();
                sellPrice.text = (sellAmount * Item.GetItemPrice(sellItemEntry.id)).ToString();
            }
            else
            {
                ClearSellItem();
            }
            uiShopPackage.RefreshPackage();
            RefreshMoney();
        }
    }

    /// <summary>
    /// Sets the sell item.
    /// </summary>
    /// <param name="itemEntry">Item entry.</param>
    public void SetSellItem(ItemPackageEntry itemEntry)
    {
        // A null entry or a negative id clears the slot, like ClearSellItem but without resetting
        // sellAmount.
        if (itemEntry == null || itemEntry.id < 0)
        {
            sellImgIcon.enabled = false;
            sellTxtNum.enabled = false;
            sellItemEntry = null;
            sellPrice.text = "0";
            return;
        }
        sellItemEntry = itemEntry;
        sellAmount = MIN_SELL_AMOUNT;
        sellImgIcon.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[itemEntry.id];
        sellTxtNum.text = "x" + sellAmount.ToString();
        sellPrice.text = (sellAmount * Item.GetItemPrice(itemEntry.id)).ToString();

        sellImgIcon.enabled = true;
        sellTxtNum.enabled = true;
    }

    public void Show()
    {
        shop = MonoInstance<World>.instance.shop;
        player = MonoInstance<World>.instance.player;

        NGUITools.SetActive(gameObject, true);
        uiShopPackage.Show();
        salesScrollView.ResetPosition();
        leftArrow.Hide();
        // ResetPosition puts the list at its left end, so only the right arrow starts visible;
        // Update corrects both arrows every frame.
        rightArrow.Show();

        RefreshSales();
        RefreshMoney();
        ClearSellItem();
    }

    public void ShowInAppPurchaseCoin()
    {
        MonoInstance<GameSceneController>.instance.uiInAppPurchase.Show(MoneyType.Coin, RefreshMoney);
        // Analytics index 0 marks the coin purchase jump; the gem handler below sends 1.
        Platform.FlurryPurchaseJump(0);
    }

    public void ShowInAppPurchaseGem()
    {
        MonoInstance<GameSceneController>.instance.uiInAppPurchase.Show(MoneyType.Gem, RefreshMoney);
        Platform.FlurryPurchaseJump(1);
    }

    private void Update()
    {
        if (SalesScrollBegin())
        {
            leftArrow.Hide();
        }
        else
        {
            leftArrow.Show();
        }

        if (SalesScrollEnd())
        {
            rightArrow.Hide();
        }
        else
        {
            rightArrow.Show();
        }

        //Update the left time of the next refresh
        int leftSeconds = shop.GetLeftTime();
        // The text is rebuilt only when the second changes, and the same StringBuilder is reused
        // each time.
        if (lastLeftSeconds != leftSeconds)
        {
            // For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as 01:02:05.
            int hour = leftSeconds / 3600;
            int min = leftSeconds % 3600 / 60;
            int second = leftSeconds % 60;
            sbLeftTime.Length = 0;
            sbLeftTime.AppendFormat("{0:D2}:{1:D2}:{2:D2}", hour, min, second);
            leftTime.text = sbLeftTime.ToString();
            lastLeftSeconds = leftSeconds;
        }

        // At zero, the refresh timer restarts and the sales are restocked and redrawn.
        if (leftSeconds == 0)
        {
            shop.ResetLastRefreshTime();
            RefreshSales(true);
        }


    }
}
