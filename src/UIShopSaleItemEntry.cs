/*
 * Display widget for one item on sale. HideSoldOut and ShowSoldOut switch between the buyable look
 * and the sold-out look: they enable or disable the icon button, swap the price background between
 * the two configured sprite names, and show or hide the sold-out overlay.
 */
using UnityEngine;

public class UIShopSaleItemEntry : MonoBehaviour
{
    public UISprite imgBt;
    public UIButton btIcon;
    public UILabel txtNum;
    public UILabel txtPrice;
    public UISprite imgBack;
    public UISprite imgPrice;
    public UISprite imgSoldOut;
    public UISprite imgPriceBack;
    public string normalPriceBackSpriteName;
    public string soldOutPriceBackSpriteName;

    public void HideSoldOut()
    {
        btIcon.isEnabled = true;
        imgPriceBack.spriteName = normalPriceBackSpriteName;
        imgSoldOut.enabled = false;
    }

    public void ShowSoldOut()
    {
        // Disabling the icon button stops it from reacting to further clicks.
        btIcon.isEnabled = false;
        imgPriceBack.spriteName = soldOutPriceBackSpriteName;
        imgSoldOut.enabled = true;
    }
}
