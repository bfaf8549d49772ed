/*
 * Revive panel that Show activates directly and Hide deactivates through NGUITools.
 */
using UnityEngine;

public class UIRevive:MonoBehaviour{

    public UISprite imgMoney;

    public UILabel txtMoney;

    public string coinSpriteName;

    public string gemSpriteName;

	public void Hide(){
		NGUITools.SetActive(gameObject,false);
	}

	public void Show(){
        int price = MonoInstance<World>.instance.player.skillManager.Level;
        
		gameObject.SetActive(true);
	}
}
