/*
 * Main menu screen. Awake picks a default map size from screen size and memory. Show hides the
 * input mask unless the intro is running, refreshes the achievement badge and money, and may pop
 * up the rate and daily bonus dialogs once per component lifetime.
 */
using UnityEngine;

public class UIMain : NewUIBase
{
	public UISprite imgAchievementPrompt;
	public UISprite imgDailyBonusPrompt;
	public UISprite imgMoreGamesPrompt;
	public UISprite imgLimitSales;
	public UISprite imgTutotial;

	public UIButton Btplay;
	public UIButton btOption;
    public UISprite finger;

    public GameObject maskCollider;

	[HideInInspector]
	public bool showedDailyBonus;

	[HideInInspector]
	public bool showedLimitSales;
	public GameObject groupedTutorial;
	
	void Awake()
	{
		// These defaults apply only when no MapSize is stored; for example, 960x540 with 2048 MB
		// fails the first test and matches the second, giving 1.
		if(Screen.width  < 800 || Screen.height < 480 || SystemInfo.systemMemorySize < 512)
		{
			GlobalData.mapSizeLevel = PlayerPrefs.GetInt("MapSize", 0);
        }
		else if(Screen.width  < 1024 || Screen.height < 600 || SystemInfo.systemMemorySize < 1280)
		{
			GlobalData.mapSizeLevel = PlayerPrefs.GetInt("MapSize", 1);
		}
		else
		{
			GlobalData.mapSizeLevel = PlayerPrefs.GetInt("MapSize", 2);
		}
		
		showedDailyBonus = false;
		showedLimitSales = false;
	}
	
	void CheckAchievement()
	{
		if(GlobalData.achievementManager != null)
		{
		    imgAchievementPrompt.enabled = GlobalData.achievementManager.HasUnchecked();
		}	
	}
	
	private bool CheckDailyBonus()
	{
		//非第一次运行游戏；没有显示过每日奖励就弹出；第一次游戏没有弹出
		if(!GlobalData.firstOpenGame
		    && !showedDailyBonus 
		        && PlayerPrefs.GetInt("FIRSTGAME",0) == 0)
		{
			bool needShow = GlobalData.dailyBonusController.NeedShowDailyBonus();
					
			if(needShow){
				// The rate dialog is entered before the daily bonus whenever it has not been shown
				// yet.
				if(!GlobalData.isRateShown){
					MonoInstance<MainUIController>.instance.EnterRate();
				}
				
				MonoInstance<MainUIController>.instance.EnterDailyBonus();
				showedDailyBonus = true;
				return true;
			}
			else{
				return false;
			}
		}
		else{
			return false;
		}
	}
	
	private void CheckLimitSales()
	{	
		
		//第一次游戏的时候不显示
		if(GlobalData.firstOpenGame){
			imgLimitSales.gameObject.SetActiveRecursively(false);
		}
		else{
			bool needShow = GlobalData.limitSalesController.NeedShowLimitSales();
			// The sale popup opens at most once per component lifetime, and when no sale is due
			// the badge is hidden instead.
			if(!showedLimitSales && needShow == true ){
				MonoInstance<MainUIController>.instance.EnterLimitSales();
				showedLimitSales = true;
			}else if(!needShow){
			    imgLimitSales.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public override void Show ()
	{
		base.Show ();
		if(!MonoInstance<MainUIController>.instance.uiIntro.IsEnabled){
			maskCollider.gameObject.active = false;
		}
		
		CheckAchievement();
		MonoInstance<MainUIController>.instance.RefreshMoney();

		CheckDailyBonus();
	}
}
