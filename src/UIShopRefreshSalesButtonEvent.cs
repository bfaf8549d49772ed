/*
 * Opens a purchase confirmation for refreshing the shop stock at the configured price and
 * currency. When confirmed, the shop reloads its sales and redraws the money display.
 */
using UnityEngine;

public class UIShopRefreshSalesButtonEvent : MonoBehaviour
{
    public UIShop uiShop;
    public int price;
    public MoneyType moneyType;

    void ButtonClick(GameObject go)
    {
        MonoInstance<GameSceneController>.instance.uiPurchaseComfirmation.Show(GlobalStringManager.dict["purchase_refresh_sales"],
            price, moneyType, RefreshShopSales, JumpType.ShopRefresh);
    }

    /// <summary>
    /// Handed to the confirmation dialog as the callback to run once the purchase is accepted.
    /// </summary>
    void RefreshShopSales()
    {
        this.uiShop.RefreshSales(true);
        uiShop.RefreshMoney();
    }

    void Start()
    {
        // The assignment replaces any handler already set on the listener.
        GetComponent<UIEventListener>().onClick = ButtonClick;
    }
}
