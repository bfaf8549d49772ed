/*
 * One day's tile in the daily bonus grid. It holds the reward type and amounts that UIDailyBonus
 * pays out and switches its background and check mark between claimed, claimable and future
 * states. Check plays the scale tween on a fresh claim, while SetClaimed stops the tween and shows
 * the mark at full scale.
 */
using UnityEngine;

public class UIDailyBonusEntry : MonoBehaviour {

	public UISprite imgBackground;
	public UISprite imgCheck;
	
	public string unclaimSpriteName;
	public string claimedSpriteName;
	
	public enum BonusType {
		Coin,
		Gem,
		Mount,
		Mix
	}
		
	public BonusType bonusType;
	public int bonusAmount;
	
	public int extraCoinAmount;
	public int extraGemAmount;
	
	public TweenScale scaleTweener;
	
	public void Check() {
	
		SetClaimed();
		
		scaleTweener.enabled = true;
		scaleTweener.ResetToBeginning();
		scaleTweener.PlayForward();
		
	}
	
	public void SetClaimed() {
		
		scaleTweener.enabled = false;
		
		imgCheck.transform.localScale = Vector3.one;
		imgBackground.spriteName = claimedSpriteName;
		imgCheck.enabled = true;
		
	}
	
	public void SetNeedClaim() {
		imgBackground.spriteName = unclaimSpriteName;
		imgCheck.enabled = false;
	}
	
	public void SetUnclaimed() {
		// Future days use the claimed background without a check, so only the claimable day shows
		// unclaimSpriteName.
		imgBackground.spriteName = claimedSpriteName;
		imgCheck.enabled = false;
	}
}
