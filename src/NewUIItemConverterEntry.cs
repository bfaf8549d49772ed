using UnityEngine;

/// <summary>
/// One slot of the converter queue: the product's icon, finished/ordered and the progress of the
/// one being made; a slot past the unlocked ones shows its lock.
/// </summary>
public class NewUIItemConverterEntry : MonoBehaviour
{
	public UISprite imgBt;
	public UILabel txtNum;
	public UISprite imgPercentage;
	public GameObject ojLock;

	public void SetBundle(CompoundBundle bundle)
	{
		imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[bundle.compound.itemTo];
		txtNum.text = bundle.finished + "/" + bundle.count;
		NGUITools.SetActive(ojLock, false);
	}

	public void SetEmpty(bool isLocked)
	{
		imgBt.spriteName = "";
		txtNum.text = "";
		imgPercentage.fillAmount = 0f;
		NGUITools.SetActive(ojLock, isLocked);
	}
}
