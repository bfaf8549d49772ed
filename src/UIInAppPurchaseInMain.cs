/*
 * Main-menu shop variant whose Hide also refreshes the main UI money display. Its tab buttons
 * either switch tabs on the open panel or open it, reporting the jump through Platform with 0 for
 * coins and 1 for gems.
 */
using UnityEngine;

public class UIInAppPurchaseInMain : UIInAppPurchase
{

    public GameObject objMoney;

    public override void Hide()
    {
        base.Hide();
        MonoInstance<MainUIController>.instance.RefreshMoney();
    }

    public void ShowTabCoin()
    {
        MonoInstance<ButtonSoundController>.instance.Play();
        if (gameObject.active)
        {
            SwitchTabCoin();
        }
        else
        {
            Platform.FlurryPurchaseJump(0);
            Show(MoneyType.Coin, null);
        }
    }

    public void ShowTabGem()
    {
        MonoInstance<ButtonSoundController>.instance.Play();
        if (gameObject.active)
        {
            SwitchTabGem();
        }
        else
        {
            Platform.FlurryPurchaseJump(1);
            Show(MoneyType.Gem, null);
        }
    }

}
