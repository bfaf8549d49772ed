using UnityEngine;

/// <summary>
/// Death screen: offers revival by video or gems during a ten-second countdown, then switches to
/// the final screen with the village rename box.
/// </summary>
public class DeadMgr : MonoBehaviour {
    float TimeForDead;
    float TimeSinceDeath;
    public UISprite Title;
    public GameObject VideoToRevive;
    public GameObject BaoshiToRevive;
    public GameObject TimeDownUI;
    public GameObject BtMenu;
    public UISlider TimeSlider;
    public GameObject CityName;
    public UIInput uiInputByDead;
    public bool isFirst;

    public UILabel DiamondsNumber;
	// Use this for initialization
	// OnEnable, which runs first, has already chosen the screen.
	void Start () {
        // The name is saved per world under "VILLAGE_G" plus the world ID; the placeholder text is
        // used when none is saved. It is shown before the change handler is added, so showing it
        // saves nothing.
        uiInputByDead.value = PlayerPrefs.GetString("VILLAGE_G" + GlobalData.worldID, "Your Village Name.");
        uiInputByDead.onChange.Add(new EventDelegate(OnInputFinished));
	}
    void OnEnable()
    {
        TimeForDead = Time.time;

        // A third death (DeadNumber 3 or more) skips the revival offer.
        if (EntityPlayer.DeadNumber >= 3)
        {
            Dead();
        }
        else
        {
            ViedoForDead();
        }
        isFirst = true;
    }
    /// <summary>
    /// 死亡
    /// </summary>
    void Dead()
    {
        isFirst = false;
        RiseSdk.Instance.ShowAd("custom");
        HomeKey.handAd = true;
        Title.spriteName = "die";

        VideoToRevive.SetActive(false);
        BaoshiToRevive.SetActive(false);
        TimeDownUI.SetActive(false);
        BtMenu.SetActive(true);

        CityName.SetActive(true);
    }

    void ViedoForDead()
    {
        // The gem price is twice the death count: DeadNumber 2 shows "x4".
        DiamondsNumber.text = "x" + (EntityPlayer.DeadNumber * 2);
        Title.spriteName = "REVICE";
        VideoToRevive.SetActive(true);
        BaoshiToRevive.SetActive(true);
        TimeDownUI.SetActive(true);
        BtMenu.SetActive(false);

        CityName.SetActive(false);

        // On the last revivable death only the gem option remains.
        if (EntityPlayer.DeadNumber == 2)
        {
            VideoToRevive.transform.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// The gem button: pays the price shown (twice the death count) and revives; with too few gems
    /// nothing is paid and the screen stays.
    /// </summary>
    public void ReviveByGem()
    {
        int price = EntityPlayer.DeadNumber * 2;
        if (GlobalData.gems < price)
        {
            HomeKey.showToast("You don't have enough Gem !");
            return;
        }
        GlobalData.gems -= price;
        Revive();
    }

    /// <summary>
    /// The video button: the video calls Revive when watched.
    /// </summary>
    public void ReviveByVideo()
    {
        Platform.ShowVideoAd(gameObject.name, "Revive", gameObject);
    }

    /// <summary>
    /// The player gets up with full health and food, and the HUD comes back.
    /// </summary>
    public void Revive()
    {
        MonoInstance<World>.instance.player.OnRecoveryAll();
        NGUITools.SetActive(gameObject, false);
        MonoInstance<GameSceneController>.instance.uiPlaying.Show();
    }

    public void OnInputFinished()
    {
        WorldInfo worldInfo = WorldInfoManager.GetCurWorldInfo(GlobalData.worldID);
        if (worldInfo != null)
        {
            // Clears and refills the existing name object in place instead of replacing it.
            worldInfo.name.Length = 0;
            worldInfo.name.Append(uiInputByDead.value);
            PlayerPrefs.SetString("VILLAGE_G" + GlobalData.worldID, uiInputByDead.value);
            WorldInfoManager.SaveWorldData();

        }
    }

	// Update is called once per frame
	void Update () {
        TimeSinceDeath = Time.time - TimeForDead;

        if (10-TimeSinceDeath > 0)
        {
            // The slider drains from 1 to 0 over ten seconds: 3 s elapsed gives 0.7.
            TimeSlider.value = (10 - TimeSinceDeath) / 10;
        }
        else
        {
            // CityName is only active after Dead(), so this fires once per showing even though
            // isFirst was set back to true.
            if (isFirst&&!CityName.activeSelf)
            {
                Dead();
            }
        }

	}
}
