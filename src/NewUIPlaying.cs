using UnityEngine;

/// <summary>
/// The in-game HUD: quick bar, joystick, buttons, money, health and food.
/// </summary>
public class NewUIPlaying : MonoBehaviour
{
	public static NewUIPlaying _instance;

	public JoyStick joyStick;

	public GameObject buttonMask;
	public GameObject btPause;
	public GameObject btPackage;
	public GameObject objBtMount;
	public GameObject buttons;
	public GameObject money;
	public GameObject shortPackage;
	public GameObject testView;
	public GameObject objPlayerStatus;

	public UISprite imgPackage;
	public UISprite imgDismount;
	public UISprite imgSummon;
	public UISprite imgFood;
	public UISprite imgFoodBack;
	public UISprite imgFoodContainer;
	public UISprite imgHealth;
	public UISprite imgHealthBack;
	public UISprite imgHealthContainer;
	/// <summary>
	/// The bar that fills while the held stack is kept pressed to drop it.
	/// </summary>
	public UISprite imgDropPercentage;

	void Awake()
	{
		_instance = this;
	}

	public void Show()
	{
		throw new System.NotImplementedException();
	}

	public void Hide()
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Selects quick bar slot index; the flag says whether the player pressed it.
	/// </summary>
	public void SetSelect(int index, bool isPressed)
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// The quick bar slot a picked-up item goes to.
	/// </summary>
	public int IsEmptyPack(int itemID)
	{
		throw new System.NotImplementedException();
	}

	public NewUIItemPackageEntry GetItemEntry(int itemID)
	{
		throw new System.NotImplementedException();
	}

	public void InitialItemPackage()
	{
		throw new System.NotImplementedException();
	}

	public void RefreshMoney()
	{
		throw new System.NotImplementedException();
	}

	public void RefreshShortPackage()
	{
		throw new System.NotImplementedException();
	}

	public void RefreshPanel()
	{
		throw new System.NotImplementedException();
	}

	public void ShowUIPackage()
	{
		throw new System.NotImplementedException();
	}

	public void ShowShortPackage()
	{
		throw new System.NotImplementedException();
	}

	public void HideShortPackage()
	{
		throw new System.NotImplementedException();
	}

	public void ShowDropPercentage(float percentage)
	{
		NGUITools.SetActive(imgDropPercentage.gameObject, true);
		imgDropPercentage.fillAmount = percentage;
	}

	public void HideDropPercentage()
	{
		NGUITools.SetActive(imgDropPercentage.gameObject, false);
	}

	public void SetBossHealth(float ratio)
	{
		throw new System.NotImplementedException();
	}

	public void SetBossHealthVisibility(bool visible)
	{
		throw new System.NotImplementedException();
	}

	public void ShowFood()
	{
		throw new System.NotImplementedException();
	}

	public void ShowHealth()
	{
		throw new System.NotImplementedException();
	}

	public void ShowMountButton()
	{
		throw new System.NotImplementedException();
	}

	public void ShowMissionHint()
	{
		throw new System.NotImplementedException();
	}
}
