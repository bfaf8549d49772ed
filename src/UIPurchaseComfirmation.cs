/*
 * Confirmation dialog for buying with coins or gems. Show stores the price, currency and callback
 * and displays the current balances. OnComfirm checks the balance, deducts the price, runs the
 * callback and refreshes money on the playing screen. The in-app purchase methods open the store
 * for one currency and pass RefreshMoney as its callback.
 */
using UnityEngine;
 
public class UIPurchaseComfirmation : MonoBehaviour {
	public string coinSpriteName;
	public string gemSpriteName;
	
	public UILabel txtDescription;
	public UILabel txtPrice;
	public UISprite imgMoneyType;
	public UILabel txtCoin;
	public UILabel txtGem;
	
	public UIShop uiShop;
	
	public GameObject uiPurchaseComfirmation;
	
	protected int price;

	protected MoneyType moneyType;

	protected PurchaseCallBack purchaseCallBack;

	protected JumpType jumpType;
	
	public void Hide(){
		NGUITools.SetActive(this.gameObject, false);
	}
	
	public virtual void OnComfirm(){
		int currentMoney = (moneyType == MoneyType.Coin ? GlobalData.coins : GlobalData.gems);
		// With too little money, a toast is shown and the dialog closes without charging or
		// calling back.
		if (currentMoney < price){
			//popup message
			HomeKey.showToast ("You don't have enough " + moneyType.ToString()+" !");
			this.gameObject.SetActive(false);
			return;
		}
		
		if (moneyType == MoneyType.Coin){
			GlobalData.coins -= price;
		}
		else {
			GlobalData.gems -= price;
		}
		// The callback runs only after the price has been deducted.
		purchaseCallBack();
		NewUIPlaying._instance.RefreshMoney ();
		Hide();
	}
	
	public void RefreshMoney(){
		txtCoin.text = GlobalData.coins.ToString();
		txtGem.text = GlobalData.gems.ToString();
		if (uiShop != null){
			uiShop.RefreshMoney();
		}
	}
	
	public void Show(string description, int price, MoneyType moneyType, PurchaseCallBack callBack, JumpType jumpType){
		txtDescription.text = description;
		this.price = price;
		this.moneyType = moneyType;
		purchaseCallBack = callBack;
		this.jumpType = jumpType;
		
		txtPrice.text = price.ToString();
		
		// Any currency other than coin or gem keeps the previous sprite.
		if (moneyType == MoneyType.Coin){
			imgMoneyType.spriteName = coinSpriteName;
		}
		else if (moneyType == MoneyType.Gem){
			imgMoneyType.spriteName = gemSpriteName;
		} 
		
		NGUITools.SetActive(gameObject, true);
		
		RefreshMoney();
	}
	
	public virtual void ShowInAppPurchaseCoin(){
		MonoInstance<GameSceneController>.instance.uiInAppPurchase.Show(MoneyType.Coin, RefreshMoney);
		// Reports which store was opened: 0 for coins, 1 for gems.
		Platform.FlurryPurchaseJump(0);
	}
	
	public virtual void ShowInAppPurchaseGem(){
		MonoInstance<GameSceneController>.instance.uiInAppPurchase.Show(MoneyType.Gem, RefreshMoney);
		Platform.FlurryPurchaseJump(1);
	}
}
