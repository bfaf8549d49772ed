/*
 * Panel offering a reward for watching a video ad. ClickShow either starts an ad directly or opens
 * the panel. The ad call receives this object's name and the method name "GetVideoReward" as its
 * callback target. GetVideoReward grants the reward, opens rewardPanel, refreshes purchase money
 * and closes this panel.
 */
using UnityEngine;

public class UIVideoComfirmation : NewUIBase
{

    public UILabel priceText;
    public UISprite type;
    public UIVideoComfirmation rewardPanel;
    public UIInAppPurchase purchase;

    public void ClickShow()
    {
        // When IsVideoReady returns false, the ad call is made directly and this panel stays
        // closed. Otherwise the panel opens.
        if (!Platform.IsVideoReady())
        {
            Platform.ShowVideoAd(this.gameObject.name, "GetVideoReward", this.gameObject);
        }
        else
        {
            Show();
        }
    }

    /// <summary>
    /// Public so the ad callback can invoke it by name.
    /// </summary>
    public void GetVideoReward()
    {
        GlobalData.GetVideoReward();

        if (rewardPanel != null)
        {
            rewardPanel.Show();
        }

        if (purchase != null)
        {
            purchase.RefreshMoney();
        }

        Hide();
    }

    public void Show()
    {
        // A missing key reads as 0. Counts 0 through 5 show the first sprite with price 3, and
        // counts of 6 or more show the second sprite with price 50.
        if (PlayerPrefs.GetInt("VideoAdCount",0) <= 5)
        {
            if (type != null)
            {
                type.spriteName = "ui_image_baoshi";
            }

            if (priceText != null)
            {
                priceText.text = "3";
            }
        }
        else
        {
            if (type != null)
            {
                type.spriteName = "ui_image_jingbi";
            }

            if (priceText != null)
            {
                priceText.text = "50";
            }
        }

        base.Show();
    }

    public void ShowVideoAd()
    {
        Platform.ShowVideoAd(this.gameObject.name, "GetVideoReward", this.gameObject);
    }

    void Start()
    {

	}
	
	void Update()
    {
	
	}
}
