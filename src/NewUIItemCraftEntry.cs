using UnityEngine;

/// <summary>
/// One recipe button in the crafting and converter lists: the product's icon and count, greyed
/// out while the package lacks the materials.
/// </summary>
public class NewUIItemCraftEntry : MonoBehaviour
{
	/// <summary>
	/// How far SetDepthUp lifts the entry's widgets; ResetDepth takes it back, so calls are paired.
	/// </summary>
	private const int DEPTH_UP = 21;

	public UISprite imgBack;
	public UISprite imgBt;
	public UILabel txtNum;
	public GameObject ojUnavailable;

	public string normalSpriteName;
	public string selectedSpriteName;

	[HideInInspector]
	public Compound compound;

	/// <summary>
	/// Makes a new entry from the prefab under parent, at cell index of a grid of columns.
	/// </summary>
	public static NewUIItemCraftEntry Create(GameObject parent, GameObject prefab, int index, int columns, Vector2 offset)
	{
		GameObject go = NGUITools.AddChild(parent, prefab);
		go.name = "item" + index;
		go.transform.localPosition = new Vector3(offset.x * (index % columns), -offset.y * (index / columns), 0f);
		return go.GetComponent<NewUIItemCraftEntry>();
	}

	public void SetCompound(Compound c, bool isAvailable)
	{
		compound = c;
		NGUITools.SetActive(gameObject, true);
		imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[c.itemTo];
		txtNum.text = c.itemToCount.ToString();
		NGUITools.SetActive(ojUnavailable, !isAvailable);
	}

	public void SetSelected()
	{
		imgBack.spriteName = selectedSpriteName;
	}

	public void SetUnselected()
	{
		imgBack.spriteName = normalSpriteName;
	}

	/// <summary>
	/// Lifts the entry above the tutorial mask.
	/// </summary>
	public void SetDepthUp()
	{
		imgBack.depth += DEPTH_UP;
		imgBt.depth += DEPTH_UP;
		txtNum.depth += DEPTH_UP;
	}

	public void ResetDepth()
	{
		imgBack.depth -= DEPTH_UP;
		imgBt.depth -= DEPTH_UP;
		txtNum.depth -= DEPTH_UP;
	}
}
