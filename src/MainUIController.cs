/*
 * Drives the main menu scene. Awake starts the SDK, global data and platform layer, and quits if
 * any config reader fails. Start scales the UI, initializes the save systems, hides the sub-panels
 * and decides whether the intro runs. Update holds everything back until the fake loading screen
 * times out, then routes Escape through the open panels in a fixed priority. The Enter and Hide
 * methods swap panels; achievement and daily bonus return to world select, and the others return
 * to the main panel.
 */
using UnityEngine;
using System.Collections;

public class MainUIController : MonoInstance<MainUIController>
{
	public UIRoot uiRoot;
	public UIMain uiMain;
	public UISelect uiSelect;
	public UITutorialSelect uiTutorialSelect;
	public UIAchievement uiAchievement;
	public UISettings uiSettings;
	public UIDailyBonus uiDailyBonus;
	public UIInAppPurchase uiInAppPurchase;
	public UIPurchaseConfirmationInMain uiPurchaseComfirmation;
	public UIQuit uiQuit;
	public UIRate uiRate;
	public UICredit uiCredit;
	public UIIntro uiIntro;
	public GameObject uiFakeLoading;
	public GameObject uiVideoReward;
	
	public UILabel txtCoin;
	public UILabel txtGem;
	public AudioSource backgroundMusic;
	
	
	private float startTime;
	/// <summary>
	/// Static, so it survives scene reloads: only when the player returns to this scene does Awake
	/// fetch server time for the daily bonus and start the music.
	/// </summary>
	private static bool firstOpen=true;
	
	public int FirstGamePlay;
	
	public UIButton btTutorial;
	public UIButton btOption;
	public GameObject PlayFinger;
	public UIButton btPlay;
	
	void Awake ()
	{
		RiseSdk.Instance.Init();
		
		GlobalData.InitialSettings();
		
		Platform.PlatformInit ();

		base.Awake ();
		if (!firstOpen)
		{
			Platform.GetServerTimeForDailyBonus();
			if (GlobalData.musicSwitch)
			{
				backgroundMusic.Play ();
			}
		}
		
		if (!AchievementFileReader.SetAchievementAttribute())
			Application.Quit();
		if (!MoneyFileReader.SetConsumableMoney())
			Application.Quit();	
		if (!ItemFileReader.SetItemDrawing())
			Application.Quit ();
		if (!GlobalStringManager.Initialize())
			Application.Quit ();
		
		firstOpen = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		const int width = 1280;
		const int height = 720;
		if(uiRoot != null)
		{
			// With 1280:720 as the reference, a taller screen keeps 1280 units of width: 1024x768
			// gives round(1280/1024*768) = 960.
			if(((float)Screen.height) / Screen.width > ((float)height) / width)
			{
				uiRoot.manualHeight = Mathf.RoundToInt((float)width / Screen.width * Screen.height);
			}
			else
			{
				uiRoot.manualHeight = height;
			}
		}

		
		GlobalData.isTutorial = false;
		
		SaveHelper.Init();
		
		//World Info must be loaded after SaveHelper are initialized
		WorldInfoManager.Init();
		
		GlobalDataFile.Init();
		RefreshMoney();
		
		uiSelect.Hide();
		uiTutorialSelect.Hide();
		uiAchievement.Hide();
		uiSettings.Hide();
		uiDailyBonus.Hide();
		// If the platform has already hidden its loading screen, the main panel shows at once.
		// Otherwise the coroutine asks the platform to hide it, and Update waits for the timeout.
		if (Platform.isFakeLoadingHidden)
		{
			uiMain.Show();
			NGUITools.SetActive(uiFakeLoading, false);
		}
		else
		{
			StartCoroutine(HideFakeLoading());
		}
		
		startTime = Time.time;
		
		backgroundMusic.enabled = GlobalData.musicSwitch;
		
		// Setting FIRSTGAME to 1 makes a later launch with firstOpenGame false take the next
		// branch, which starts the intro at once instead of waiting for Update.
		if (GlobalData.firstOpenGame == true )
		{
			uiIntro.Initialize();
			uiIntro.IsEnabled = true;
			GlobalData.firstTutorial = true ;
			
			PlayerPrefs.SetInt( "FIRSTGAME" ,1 );
		}
		else if(GlobalData.firstOpenGame == false && PlayerPrefs.GetInt ( "FIRSTGAME" , 0 ) == 1 )
		{
			uiIntro.IsEnabled = true;
			GlobalData.firstTutorial = true ;
			uiIntro.Initialize();
			uiIntro.StartIntro();
			FirstGamePlay = PlayerPrefs.GetInt ( "FIRSTGAME" , 0 );
		}
		else
		{
			uiIntro.IsEnabled = false;
			GlobalData.firstTutorial = false ;
		}
	}
	
	IEnumerator HideFakeLoading()
	{
		// Three end-of-frame waits let three frames render before the Android loading screen is
		// hidden.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Platform.HideAndroidFakeLoading();
	}
	
	void Update ()
	{		
		// Time is measured from Start. Once fakeLoadingTimeLeft has passed, the loading screen is
		// hidden and the platform full-screen view is shown.
		if (!Platform.isFakeLoadingHidden && Time.time - startTime > Platform.fakeLoadingTimeLeft)
		{
			Platform.HideFakeLoading();
			NGUITools.SetActive(uiFakeLoading, false);
			Platform.ShowFullScreen();
			
			// On a first launch with the intro, the intro takes over, so the main panel and music
			// are skipped and the frame ends.
			if (GlobalData.firstOpenGame && uiIntro.IsEnabled)
			{
				uiIntro.StartIntro();
				return;
			}
			
			uiMain.Show();
			
			if (GlobalData.musicSwitch)
			{
				backgroundMusic.Play ();
			}
			
			NGUITools.SetActive(uiFakeLoading, false);
		}
		else if (!Platform.isFakeLoadingHidden)
		{
			return;
		}
		
		// During the intro, Escape only closes a full-screen view.
		if (uiIntro.IsEnabled)
		{
			if (Input.GetKeyDown (KeyCode.Escape) && Platform.IsFullScreenShowing ())
			{
				Platform.CloseFullScreen ();
			}
			return;
		}
		
		// Escape closes the topmost layer: the purchase panels first, then the full-screen view.
		// On the main panel it exits through the SDK, and in world select's edit mode it leaves
		// edit mode instead of closing.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if (uiInAppPurchase.gameObject.active)
			{
				uiInAppPurchase.Hide ();
				return;
			}
			
			if (uiPurchaseComfirmation.gameObject.active)
			{
				uiPurchaseComfirmation.Hide ();
				return;
			}
			
			if (Platform.IsFullScreenShowing ())
			{
				Platform.CloseFullScreen ();
				return;
			}
			
			if (uiMain.gameObject.active)
			{
				// Quit.
				RiseSdk.Instance.OnExit();
				return;
			}
			
			if (uiSelect.gameObject.active)
			{
				if (uiSelect.mode == UISelect.SelectMode.Edit)
					uiSelect.ChangeMode();
				else
				{
					uiSelect.Hide ();
					uiMain.Show ();
				}
			}
			else if (uiTutorialSelect.gameObject.active)
			{
				uiTutorialSelect.Hide ();
				uiMain.Show();
			}
			else if (uiAchievement.gameObject.active)
			{
				uiAchievement.Hide ();
				uiMain.Show ();
			}
			else if (uiSettings.gameObject.active)
			{
				uiSettings.Hide ();
				uiMain.Show ();
			}
			else if (uiDailyBonus.gameObject.active)
			{
				HideDailyBonus();
			}
		}
	}
	
	public void RefreshMoney()
	{
		txtCoin.text = GlobalData.coins.ToString();
		txtGem.text = GlobalData.gems.ToString();
	}
	
	public void ShowVideoAd()
	{
		// The callback is passed by name as a string, so renaming GetVideoReward breaks the
		// reward.
		Platform.ShowVideoAd(this.name, "GetVideoReward", this.gameObject);
	}
	
	public void GetVideoReward()
	{
		GlobalData.GetVideoReward();
		uiVideoReward.GetComponent<UIVideoComfirmation>().Show();
	}
	
	public void EnterTutorialSelect()
	{
		uiMain.Hide();
		
		uiTutorialSelect.Show();
	}
	
	public void EnterWorldSelect()
	{
		uiMain.Hide();		
		
		uiSelect.Show();
	}
	
	public void HideTutorialSelect()
	{
		if (!uiIntro.IsEnabled)
		{
			uiTutorialSelect.Hide();
			uiMain.Show();
		}
	}
	
	public void HideWorldSelect()
	{
		uiSelect.Hide();	
		
		uiMain.Show();
	}
	
	public void EnterAchievement()
	{		
		uiSelect.Hide();
		uiAchievement.Show();
	}
	
	public void HideAchievement()
	{		
		uiAchievement.Hide();
		uiSelect.Show();
	}
		
	public void EnterSettings ()
	{
		uiMain.Hide();
		uiSettings.Show();
	}
	
	public void HideSettings ()
	{
		uiSettings.Hide();
		uiMain.Show();
	}
	
	public void EnterDailyBonus()
	{
		uiMain.Hide();
		uiSelect.Hide();
		uiDailyBonus.Show();
	}
	
	public void HideDailyBonus()
	{
		uiDailyBonus.Hide();
		uiSelect.Show();
	}
	
	public void EnterRate()
	{
		uiRate.Show();
	}
	
	public void HandleMoreGames()
	{
		GlobalData.isOpenedMoreGames = true;
		uiMain.imgMoreGamesPrompt.enabled = false;
		// Persists the opened state so the prompt can stay hidden on later launches as well as in
		// this session.
		UnityEngine.PlayerPrefs.SetInt( "MoreGames" , 1 );
		Platform.FlurryMoreGames();
		Platform.ShowMoreGames();
	}
	
	public void EnterLimitSales()
	{
	}
	
	public void HideLimitSales()
	{
	}
	
	public void SetMusicEnable(bool enable)
	{
		backgroundMusic.enabled = enable;
	}
}
