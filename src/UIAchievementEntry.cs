/*
 * Fills one achievement row from an Achievement and passes clicks on the row to
 * UIAchievement.Achieve along with this entry. SetAchievement sets the name, description, star
 * sprites and button sprite. It then shows either the progress and next bonus or the finished
 * mark, depending on whether Level has reached Achievement.MAX_LEVEL.
 */
using UnityEngine;

public class UIAchievementEntry : MonoBehaviour {

	public UIAchievement uiAchievement;
	
	public string grayStarSpriteName;
	public string normalStarSpriteName;
	
	public string coinSpriteName;
	public string gemSpriteName;
	
	public string completedBtSpriteName;
	public string normalBtSpriteName;
	
	public UISprite imgBt;
	public UISprite[] imgStarArray;
	public UILabel txtName;
	public UILabel description;
	public UISlider progressSlider;
	public UILabel txtProgress;
	public UISprite imgMoneyType;
	public UILabel moneyAmount;
	public UISprite imgFinished;
	
	void Start() {
		gameObject.GetComponent<UIEventListener>().onClick = ButtonClick;
	}
	
	private void ButtonClick(GameObject go) {
		uiAchievement.Achieve(this);
	}
	
	public void SetAchievement(Achievement achievement) {
		txtName.text = achievement.name;
		description.text = achievement.GetDescription();
		// imgStarArray needs at least MAX_LEVEL sprites. Stars below Level are lit, and the star
		// at Level is lit as well once its goal is complete. For example, Level 1 with
		// CheckComplete true lights stars 0 and 1 and grays the rest.
		for(int i = 0; i < Achievement.MAX_LEVEL; ++i) {
			if(i < achievement.Level
			|| (i == achievement.Level && achievement.CheckComplete())) {
				imgStarArray[i].spriteName = normalStarSpriteName;
			} else {
				imgStarArray[i].spriteName = grayStarSpriteName;
			}
		}
		
		if(achievement.CheckComplete()) {
			imgBt.spriteName = completedBtSpriteName;
		} else {
			imgBt.spriteName = normalBtSpriteName;
		}
		
		// Only a level below the top has a next goal, so only then are the progress and bonus
		// filled in.
		if(achievement.Level < Achievement.MAX_LEVEL) {
			progressSlider.value = achievement.GetProgress();
			txtProgress.text = achievement.GetProgressStr();
			
			if(achievement.GetBonusType() == Achievement.BonusType.Coin)
				imgMoneyType.spriteName = coinSpriteName;
			else
				imgMoneyType.spriteName = gemSpriteName;
			
			moneyAmount.text = achievement.GetBonusAmount().ToString();
			
			imgFinished.enabled = false;
		} else {
			// At the top level the slider object is deactivated and the money widgets hidden,
			// leaving only the finished mark.
			NGUITools.SetActive(progressSlider.gameObject, false);
			imgMoneyType.enabled = false;
			moneyAmount.enabled = false;
			
			imgFinished.enabled = true;
		}
		
	}
}
