/*
 * Limited-sale popup that counts down the offer time, shows coin and gem balances and handles the
 * buy button. Show starts the controller's timer, plays a scale tween and reports to Platform.
 * Update rewrites the countdown label only when the remaining seconds change.
 */
using UnityEngine;
using System.Text;

public class UILimitSales : NewUIBase
{
	public UILabel leftTime;
	public UILabel txtCoin;
	public UILabel txtGem;
	public GameObject objMoney;
	public GameObject objBtBuy;
	public TweenScale scaleTweener;

	/// <summary>
	/// Starts at -1 so the first SetLeftTime always writes the label.
	/// </summary>
	private int lastLeftSeconds = -1;
    private StringBuilder sbLeftTime;

	// Use this for initialization
	void Awake ()
	{
        sbLeftTime = new StringBuilder(20);
	}
	
	private void SetLeftTime()
	{
		
		int leftSeconds = GlobalData.limitSalesController.GetLeftTime();
		if(lastLeftSeconds != leftSeconds){
			// Example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as TIME LEFT:
			// 01:02:05.
			int leftHours = leftSeconds / 60 /60;
			int leftMinutes = leftSeconds %3600 /60;
			int currentSeconds = leftSeconds%60;


			sbLeftTime.Length = 0;
			sbLeftTime.Append("TIME LEFT: ");
			sbLeftTime.AppendFormat("{0:D2}:{1:D2}:{2:D2}", leftHours, leftMinutes, currentSeconds);
			leftTime.text = sbLeftTime.ToString();
			lastLeftSeconds = leftSeconds;
		}
	}
	
	public void ShowInAppPurchaseCoin()
	{
        // Passing RefreshMoney as the callback updates this popup's balances when the shop panel
        // hides.
        MonoInstance<MainUIController>.instance.uiInAppPurchase.Show(MoneyType.Coin, RefreshMoney);

	}
	
	public void ShowInAppPurchaseGem()
	{
		MonoInstance<MainUIController>.instance.uiInAppPurchase.Show(MoneyType.Gem, RefreshMoney);
	}
	
	void RefreshMoney()
	{
		txtCoin.text = GlobalData.coins.ToString();
		txtGem.text = GlobalData.gems.ToString();
	}
	
	// Update is called once per frame
	void Update ()
	{
		SetLeftTime();
	}
	
	public void ForbidButtonBuy()
	{
		// Only the UIButton components on objBtBuy itself are disabled, not those on its children.
		UIButton[] buttons = objBtBuy.GetComponents<UIButton>();
		
		foreach( UIButton button in buttons)
		{
			button.isEnabled = false;
		}
	}
	
	public override void Show()
	{
		base.Show();
		
		GlobalData.limitSalesController.SetStartTime();
		SetLeftTime();
		RefreshMoney();
		NGUITools.SetActive(objMoney, true);
		
		scaleTweener.ResetToBeginning();
		scaleTweener.PlayForward();
		
		Platform.FlurryLimitedSales(0);
	}
	
	public override void Hide()
	{
		base.Hide();
		NGUITools.SetActive(objMoney, false);
	}

	public void OnBuy()
	{
		MonoInstance<ButtonSoundController>.instance.Play();
		// On Android the sale is reported and bought through Platform.Purchase; on other platforms
		// it is granted immediately and the buy button is disabled.
		if(Application.platform == RuntimePlatform.Android)
		{
			Platform.FlurryLimitedSales(1);
		    Platform.Purchase(12);
		}
		else
		{

		    GlobalData.limitSalesController.OnPurchaseSuccess();
		    ForbidButtonBuy();
		}
	}
}
