/*
 * Sends clicks on a sale entry to UIShop.BuyItem, passing the entry set in saleEntry.
 */
using UnityEngine;

public class UIShopSaleSelectEvent : MonoBehaviour
{
    public UIShop uiShop;
    public UIShopSaleItemEntry saleEntry;

    void ButtonClick(GameObject go)
    {
        uiShop.BuyItem(this.saleEntry);
    }

    void Start()
    {
        GetComponent<UIEventListener>().onClick = ButtonClick;
    }
}
