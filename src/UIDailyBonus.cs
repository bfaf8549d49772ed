/*
 * Daily login bonus screen. RefreshDailyBonus reads the day count and whether a claim is due from
 * GlobalData.dailyBonusController, then marks each day's entry as claimed, claimable or not yet
 * reached. Claim pays out the current day's entry according to its bonus type, saves, animates the
 * check mark and asks the controller to advance. It then re-reads the controller's state to enable
 * or disable the button.
 */
using UnityEngine;

public class UIDailyBonus : NewUIBase {
	
	public UIDailyBonusEntry[] entryList;
	
	public UIWidget[] entryWidgets;
	
	public UIButton btClaim;
	public UILabel txtCoin;
	public UILabel txtGem;
	
	public GameObject objMoney;
	
	public GameObject obj7thMoney;
	public GameObject obj7thMount;
	
	public GameObject groupedOnline;
	public UILabel txtOffline;
	
	private bool needShowDailyBonus;
	private int continousLoginDays;
	
	public TweenScale scaleTweener;
	
	public string BtClaimedSpriteName;
	public string BtUnClaimedSpriteName;
	
	public void Claim() {
		// continousLoginDays is also the index of today's entry, so it must be below
		// entryList.Length. Nothing happens unless a claim is due.
		if(needShowDailyBonus) {
			
			if(entryList[continousLoginDays].bonusType == UIDailyBonusEntry.BonusType.Coin) {
				GlobalData.coins += entryList[continousLoginDays].bonusAmount;
			} else if(entryList[continousLoginDays].bonusType == UIDailyBonusEntry.BonusType.Gem) {
				GlobalData.gems += entryList[continousLoginDays].bonusAmount;
			} else if(entryList[continousLoginDays].bonusType == UIDailyBonusEntry.BonusType.Mount) {
				// For Mount, bonusAmount is an index into mountUnlockArray rather than an amount.
				GlobalData.mountUnlockArray[entryList[continousLoginDays].bonusAmount] = true;
			} else if(entryList[continousLoginDays].bonusType == UIDailyBonusEntry.BonusType.Mix) {
				// Mix pays both extra amounts and ignores bonusAmount.
				GlobalData.coins += entryList[continousLoginDays].extraCoinAmount;
				GlobalData.gems += entryList[continousLoginDays].extraGemAmount;
			}
			
			// The payout is saved before the controller advances the day count.
			GlobalDataFile.SaveData();
			
			entryList[continousLoginDays].Check();
			RefreshMoney();
			btClaim.transform.GetComponent<UISprite>().spriteName = BtClaimedSpriteName;
			Platform.FlurryDailyBonus(continousLoginDays+1);
			
			GlobalData.dailyBonusController.SetContinousLoginDays();
			// The controller's state is read again after advancing; the button stays enabled only
			// if it still reports a claim due.
			continousLoginDays = GlobalData.dailyBonusController.continousLoginDays;
			needShowDailyBonus = GlobalData.dailyBonusController.NeedShowDailyBonus();
			btClaim.isEnabled = needShowDailyBonus;
			
			MonoInstance<ButtonSoundController>.instance.Play();
		}
	}
	
	public override void Hide () {
		base.Hide();
		NGUITools.SetActive(objMoney, false);
	}
	
	public void RefreshDailyBonus() {
		needShowDailyBonus = GlobalData.dailyBonusController.NeedShowDailyBonus();
		continousLoginDays = GlobalData.dailyBonusController.continousLoginDays;
		
		for(int i = 0; i < entryList.Length; ++i) {
			// For example, with 3 days and a claim due, entries 0 to 2 show claimed, entry 3 is
			// claimable and the rest are unclaimed.
			if(i < continousLoginDays) {
				entryList[i].SetClaimed();
			} else if(i == continousLoginDays && needShowDailyBonus) {
				entryList[i].SetNeedClaim();
			} else {
				entryList[i].SetUnclaimed();
			}
		}
		
		// When mountUnlockArray[4] is already set, the seventh entry shows money instead of the
		// mount and its type becomes Mix. That change stays on the entry for later claims.
		if(GlobalData.mountUnlockArray[4]) {
			NGUITools.SetActive(obj7thMoney, true);
			NGUITools.SetActive(obj7thMount, false);
			
			entryList[6].bonusType = UIDailyBonusEntry.BonusType.Mix;
		} else {
			NGUITools.SetActive(obj7thMoney, false);
			NGUITools.SetActive(obj7thMount, true);
		}
		
		
		btClaim.isEnabled = needShowDailyBonus;
		if(needShowDailyBonus) {
			btClaim.transform.GetComponent<UISprite>().spriteName = BtUnClaimedSpriteName;
		} else {
			btClaim.transform.GetComponent<UISprite>().spriteName = BtClaimedSpriteName;
		}
	}
	
	private void RefreshMoney() {
		txtCoin.text = GlobalData.coins.ToString();
		txtGem.text = GlobalData.gems.ToString();
	}
	
	/// <summary>
	/// Scales the left and right anchors of every widget in entryWidgets by factor.
	/// </summary>
	public void ResizeHorizontal(float factor) {
		foreach(UIWidget widget in entryWidgets) {
			widget.leftAnchor.Resize(factor);
			widget.rightAnchor.Resize(factor);
		}
	}
	
	public override void Show () {
		base.Show();
		
		RefreshDailyBonus();
		RefreshMoney();
		
		NGUITools.SetActive(objMoney, true);
		
		// Offline players see txtOffline in place of the online group.
		if(GlobalData.isOnline) {
			NGUITools.SetActive(groupedOnline, true);
			txtOffline.enabled = false;
		} else {
			NGUITools.SetActive(groupedOnline, false);
			txtOffline.enabled = true;
		}
		
		scaleTweener.ResetToBeginning();
		scaleTweener.PlayForward();
	}
}
