using UnityEngine;

/// <summary>
/// The game scene's UI hub: every in-game window and HUD part is reached through it.
/// </summary>
public class GameSceneController : MonoInstance<GameSceneController>
{
	public NewUIPlaying uiPlaying;
	public NewUIPackage uiPackage;
	public NewUIConverter uiConverter;
	public UIChest uiChest;
	public UIPortal uiPortal;
	public UIShop uiShop;
	public UIPause uiPause;
	public UIMessage uiMessage;
	public UIGainMagic uiGainMagic;
	public UIInAppPurchase uiInAppPurchase;
	public UIPurchaseComfirmation uiPurchaseComfirmation;
	public UIPanel uiMap;
	public DeadMgr deadMgr;

	public NewUITabItems newUITabItems;
	public NewUITabTool newUITabTool;
	public NewUITabFlower newUITabFlower;
	public NewUITabFood newUITabFood;
	public NewUITabFurniture newUITabFurniture;

	public AdDisplayManager adDisplayManager;
	public DiggingProgress diggingProgress;
	/// <summary>
	/// The black screen of TweenBlackMask, its alpha going from 1 to 0.
	/// </summary>
	public TweenAlpha blackMask;

	/// <summary>
	/// The packages name the items tab this way; it is the same tab as newUITabItems.
	/// </summary>
	public NewUITabItems uiTabItems
	{
		get
		{
			return newUITabItems;
		}
	}

	void Start()
	{
		MonoInstance<ItemMaterialController>.instance.InitializeIndex();
		// The player tables fill the skill tree of this scene's player.
		PlayerFileReader.SetPlayerAttribute();
		uiPortal.Initialize(MonoInstance<World>.instance.portalController);
	}

	/// <summary>
	/// Leaves the world through the interlude to the menu; the world saves its chunks as the scene
	/// goes.
	/// </summary>
	public void BackToTitle()
	{
		MonoInstance<TimeManager>.instance.Resume();
		GlobalData.interludeType = GlobalData.InterludeType.ToMain;
		Application.LoadLevel("interlude");
	}

	/// <summary>
	/// The portal window of the portal at key takes the place of the HUD.
	/// </summary>
	public void ShowPortalInterface(Vector3i key)
	{
		uiPlaying.Hide();
		uiPortal.Show(key);
	}

	public void ShowPortalBossInterface()
	{
		uiPlaying.Hide();
		uiPortal.ShowInBossStage();
	}

	public void HidePortalInterface()
	{
		uiPortal.Hide();
		uiPlaying.Show();
	}

	/// <summary>
	/// The death screen takes the place of the HUD; a revive brings the HUD back.
	/// </summary>
	public void ShowDeadScreen()
	{
		uiPlaying.Hide();
		NGUITools.SetActive(deadMgr.gameObject, true);
	}

	/// <summary>
	/// Fades the screen through black, as time passes in a tutorial.
	/// </summary>
	public void TweenBlackMask()
	{
		NGUITools.SetActive(blackMask.gameObject, true);
		blackMask.ResetToBeginning();
		blackMask.PlayForward();
	}
}
