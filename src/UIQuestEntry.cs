/*
 * Fills one quest row with its description, experience, coin and progress texts and a reward icon,
 * then activates the row; Hide deactivates it. The reward icon uses one fixed sprite for bonus
 * type 0, another for type 1, and otherwise the item icon factory's sprite at that index. The
 * completion flag switches between two states. When complete, the progress text is hidden and
 * every UIButton on the confirm object is enabled with one sprite. When not complete, the progress
 * text is shown and those buttons are disabled with another sprite.
 */
using UnityEngine;

public class UIQuestEntry : MonoBehaviour{
    public UIPause uiPause;

    public UILabel description;

    public UILabel txtBonusType;

    public UISprite imgBonusType;

    public GameObject btComfirm;

    /// <summary>
    /// Filled in Awake with every UIButton component on btComfirm, so Show relies on Awake having
    /// run first.
    /// </summary>
    private UIButton[] btComfirmArray;

    public UILabel txtExperience;

    public UILabel txtCoin;

    public UILabel txtProgress;
    
    public UILabel txtCompleted;
    
	
	public void Awake(){
        btComfirmArray = btComfirm.GetComponents<UIButton>();
	}

	public void Hide(){
		NGUITools.SetActive(gameObject,false);
	}

	public void Show(string description, string exp, int bonusType, string coin, string progress, bool isCompleted){

		this.description.text = description;
		txtExperience.text = exp;
        txtCoin.text = coin;

        txtProgress.text = progress;

		if(bonusType == 0){
            txtBonusType.enabled = false;
            imgBonusType.enabled = true;
			imgBonusType.spriteName = "jinbi";
		}
		else if(bonusType == 1){
            txtBonusType.enabled = false;
            imgBonusType.enabled = true;

			imgBonusType.spriteName = "zuanshi";
		}
		else{
            txtBonusType.enabled = false;
            imgBonusType.enabled = true;
            // Any other bonusType is used directly as an index into the factory's spriteNames, so
            // it must be a valid item index.
            imgBonusType.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[bonusType];
		}
        
		if(isCompleted){
			txtProgress.enabled = false;            


            foreach (UIButton button in btComfirmArray)
            {
                button.isEnabled = true;
                button.transform.GetComponent<UISprite>().spriteName = "anniu1";
            }
		}
		else{
			txtProgress.enabled = true;                


            foreach (UIButton button in btComfirmArray)
            {
                button.isEnabled = false;
                button.transform.GetComponent<UISprite>().spriteName = "ui_bt_high";
            }
		}
		NGUITools.SetActive(gameObject,true);
	}


	
}
