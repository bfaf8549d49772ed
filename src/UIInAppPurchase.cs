/*
 * Runs the coin and gem shop panel. Show records the currency tab and a close callback, refreshes
 * the tab sprites and balance labels, and stops TimeManager; Hide reverses this and invokes the
 * callback. Purchase maps the pressed entry to its index. On Android, gems are bought through
 * RiseSdk and credited when OnPaymentResult reports success, while coins are paid for with gems.
 * On other platforms the pack is credited at once, and OnPurchaseConfirm adds the pack amount and
 * saves.
 */
using UnityEngine;

public class UIInAppPurchase : MonoBehaviour
{

   public MoneyType purchaseType;

   public UISprite[] btTabs;
   public UISprite[] btTitles;
   public GameObject tabVideo;

   public UIInAppPurchaseEntry[] uiInAppPurchaseEntrys;

   public int[] coinCount;
   public int[] gemCount;

   public UILabel txtCoin;
   public UILabel txtGem;

   public string normalTabGemSpriteName;
   public string normalTabGoldSpriteName;
   public string normalTabSpriteName;
   public string highLightTabSpriteName;
   public string normalCoinTitleSpriteName;
   public string highLightCoinTitleSpriteName;
   public string normalGemTitleSpriteName;
   public string highLightGemTitleSpriteName;

   private PurchaseCallBack purchaseCallBack;

   public int[] payGemCount;
   public int s = 1;
   

   void Start() {
       // Removing the handler first keeps it from being attached twice.
       RiseSdkListener.OnPaymentEvent -= this.OnPaymentResult;
       RiseSdkListener.OnPaymentEvent += this.OnPaymentResult;
    }

    void OnDestroy()
    {
        RiseSdkListener.OnPaymentEvent -= this.OnPaymentResult;
    }

   private void OnPaymentResult(RiseSdk.PaymentResult resultCode,int billId)
   {
       switch(resultCode)
       {
           case RiseSdk.PaymentResult.Success:
                   // The bill id from the SDK is used directly as the index into gemCount, so it
                   // must match the entry index that was passed to Pay.
                   OnPurchaseConfirm((int)billId, MoneyType.Gem);
                   break;
           case RiseSdk.PaymentResult.Failure:
               break;
           case RiseSdk.PaymentResult.Confirmation:
               break;
       }
   }

   public void GetVideoReward()
   {
	   GlobalData.GetVideoReward();
   }
   

   public virtual void Hide()
   {
	  NGUITools.SetActive(gameObject, false);
	  // The callback runs after the panel is deactivated, which lets callers such as UILimitSales
	  // refresh their own labels.
	  if(purchaseCallBack != null){
	      purchaseCallBack();
	  }

	  if(MonoInstance<TimeManager>.instance != null){
		  MonoInstance<TimeManager>.instance.Resume();
	  }
   }

   public void OnPurchaseConfirm(int index, MoneyType moneyType)
   {
	   if(moneyType == MoneyType.Coin){
		   GlobalData.coins += coinCount[index];
	   }
	   else{
		   GlobalData.gems += gemCount[index];
	   }
	   RefreshMoney();
	   
	   GlobalDataFile.SaveData();
   }

   /// <summary>
   /// 购买入口
   /// </summary>
   public void Purchase(UIInAppPurchaseEntry purchaseEntry)
   {
       int index = -1;

       // The loop does not break, so if an entry appears twice the last position wins; an entry
       // not in the array leaves index at -1 and nothing happens.
       for (int i = 0; i < uiInAppPurchaseEntrys.Length; i++)
       {
           if(purchaseEntry == uiInAppPurchaseEntrys[i])
           {
               index = i;
           }
       }

       if (index >= 0)
       {
           if (Application.platform == RuntimePlatform.Android)
           {
               if (purchaseType == MoneyType.Gem)
               {
                   RiseSdk.Instance.Pay(index);
                    HomeKey.handAd = true;
               }
               else
               {
                   // Coins cost gems, and payGemCount and coinCount share the entry index; for
                   // example, index 1 with a price of 50 and only 40 gems shows the toast and
                   // changes nothing.
                   int price = payGemCount[index];

                   if (GlobalData.gems >= price)
                   {
                       GlobalData.gems -= price;
                       OnPurchaseConfirm(index, MoneyType.Coin);
                   }
                   else
                   {
                       HomeKey.showToast("your  don't have enough gem !");
                   }
               }
           }
           else
           {
               // Off Android, the pack for the current tab is credited without any payment step.
               OnPurchaseConfirm(index, purchaseType);
           }
       }
   }

   public void RefreshMoney()
   {
	   txtCoin.text = GlobalData.coins.ToString();
	   txtGem.text = GlobalData.gems.ToString();
   }

   private void RefreshTab()
   {
	   if(purchaseType == MoneyType.Coin){
		 // The selected tab gets the plain tab sprite and the other tab gets its currency-specific
		 // one, so btTabs needs at least two entries.
		 btTabs[0].spriteName = normalTabSpriteName;
		 btTabs[1].spriteName = normalTabGemSpriteName;
		 
	   }
	   else{
		 btTabs[0].spriteName = normalTabGoldSpriteName;
		 btTabs[1].spriteName = normalTabSpriteName;
		 
	   }
	   
	   for (int i = 0; i < uiInAppPurchaseEntrys.Length; i++)
	   {
		   uiInAppPurchaseEntrys[i].SetMoneyType(purchaseType);
	   }
   }

   public void Show(MoneyType purchaseType, PurchaseCallBack callBack)
   {
	  this.purchaseType = purchaseType;
	  this.purchaseCallBack = callBack;
	  RefreshTab();
	  RefreshMoney();
	  NGUITools.SetActive(gameObject, true);
	  
	  if(MonoInstance<TimeManager>.instance != null){
		  MonoInstance<TimeManager>.instance.Stop();
	  }
   }

   public void ShowAd()
   {
	   Platform.ShowVideoAd(gameObject.name, "GetVideoReward", gameObject);
   }
   
   public void SwitchTabCoin()
   {
	   if(purchaseType != MoneyType.Coin){
		 purchaseType = MoneyType.Coin;
		 RefreshTab();
	   }
   }
	
   public void SwitchTabGem()
   {
	   if(purchaseType != MoneyType.Gem){
		 purchaseType = MoneyType.Gem;
		 RefreshTab();
	   }
   }
   
   
   
}
