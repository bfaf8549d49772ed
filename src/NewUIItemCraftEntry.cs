using UnityEngine;

/// <summary>
/// One recipe button in the crafting and converter lists: the product's icon and count, greyed
/// out while the package lacks the materials. Its frame, icon, count, selection and depth are a
/// slot's.
/// </summary>
public class NewUIItemCraftEntry : NewUIItemPackageEntry
{
	public GameObject ojUnavailable;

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

	/// <summary>
	/// The shown entry of the recipe for itemID, or null.
	/// </summary>
	public static NewUIItemCraftEntry Find(System.Collections.Generic.List<NewUIItemCraftEntry> entries, int itemID)
	{
		for (int i = 0; i < entries.Count; i++)
		{
			if (entries[i].gameObject.activeSelf && entries[i].compound.itemTo == itemID)
			{
				return entries[i];
			}
		}
		return null;
	}
}
