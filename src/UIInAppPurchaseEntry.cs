/*
 * One shop row that toggles its coin or gem visuals and forwards presses to its UIInAppPurchase,
 * which identifies the row by its position in uiInAppPurchaseEntrys.
 */
using UnityEngine;

public class UIInAppPurchaseEntry : MonoBehaviour
{
	public UIInAppPurchase uiInAppPurchase;
	
	public UISprite imgCoin;
	public UILabel imgCoinMultipler;
	public UILabel imgCoinAmount;
	
	public UISprite imgGem;
	public UILabel imgGemMultipler;
	public UILabel imgGemAmount;
	
	public UISprite imgDollar;
	public UISprite imgDollar2;
	public UILabel imgMoneyAmount;
	public UILabel imgMoneyAmount2;
	
	public void OnPurchase()
	{
		uiInAppPurchase.Purchase(this);
	}
	
	//show which kind of money
	public void SetMoneyType(MoneyType moneyType)
	{
		// Coin mode shows the coin icon, multiplier and amount with the second price pair
		// (imgDollar2, imgMoneyAmount2); gem mode shows the gem visuals with the first pair.
		if(moneyType == MoneyType.Coin){
			imgCoinAmount.enabled = true;
			imgCoinMultipler.enabled = true;
			imgCoin.enabled = true;
			imgGemAmount.enabled = false;
			imgGemMultipler.enabled = false;
			imgGem.enabled = false;
			imgDollar.enabled = false;
			imgDollar2.enabled = true;
			imgMoneyAmount2.enabled = true;
			imgMoneyAmount.enabled = false;

		}
		else{
			imgCoinAmount.enabled = false;
			imgCoinMultipler.enabled = false;
			imgCoin.enabled = false;
			imgGemAmount.enabled = true;
			imgGemMultipler.enabled = true;
			imgGem.enabled = true;
			imgMoneyAmount2.enabled = false;
			imgMoneyAmount.enabled = true;
			imgDollar.enabled = true;
			imgDollar2.enabled = false;
		}
	}
}
