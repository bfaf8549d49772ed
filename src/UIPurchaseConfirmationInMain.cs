/*
 * Confirms a purchase from the main menu. It checks the player's coin or gem balance against the
 * inherited price, then either deducts the price, runs the inherited purchase callback and hides,
 * or shows a toast and deactivates itself. The two other handlers open the main controller's
 * in-app purchase panel for one currency, passing RefreshMoney as its callback. They also show the
 * money display and close the platform feature view.
 */
using UnityEngine;

public class UIPurchaseConfirmationInMain: UIPurchaseComfirmation 
{
	public GameObject objMoney;

	public override void OnComfirm()
	{
		int comditionMoney =( moneyType == MoneyType.Coin ? GlobalData.coins : GlobalData.gems);
		// The check uses strict less-than, so a balance equal to the price is enough: 100 coins
		// buys a 100-coin item and leaves 0.
		if(comditionMoney < price)
		{
			HomeKey.showToast("You don't have enough " + moneyType.ToString() + " !");
			NGUITools.SetActive(gameObject,false);
			return;
		}
		else
		{
			if(moneyType == MoneyType.Coin)
			{
				GlobalData.coins -= price;
			}
			else{
				GlobalData.gems -= price;
			}

			purchaseCallBack();
			Hide();
		}
	}

	public override void ShowInAppPurchaseCoin()
	{
		txtPrice.gameObject.SetActive(true);
		imgMoneyType.gameObject.SetActive(true);
		MonoInstance<ButtonSoundController>.instance.Play();
		MonoInstance<MainUIController>.instance.uiInAppPurchase.Show(MoneyType.Coin,RefreshMoney);
		NGUITools.SetActive(objMoney,true);
		
		Platform.CloseFeatureView();
	}
	
	public override void  ShowInAppPurchaseGem()
	{
		txtPrice.gameObject.SetActive(true);
		imgMoneyType.gameObject.SetActive(true);
		MonoInstance<ButtonSoundController>.instance.Play();
		MonoInstance<MainUIController>.instance.uiInAppPurchase.Show(MoneyType.Gem,RefreshMoney);

		NGUITools.SetActive(objMoney,true);
		
		Platform.CloseFeatureView();
	}
	
	
}
