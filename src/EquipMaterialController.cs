using UnityEngine;

/// <summary>
/// Shows the material of the armour worn in each of the five slots on the player model.
/// </summary>
public class EquipMaterialController : MonoBehaviour
{
	/// <summary>
	/// The model's part for each armour slot.
	/// </summary>
	public Renderer[] armorRenderers;

	/// <summary>
	/// The look of each item material, by its value.
	/// </summary>
	public Material[] materials;

	/// <summary>
	/// ItemMaterial.None takes the slot's armour off the model.
	/// </summary>
	public void ChangeMaterial(int slot, ItemMaterial material)
	{
		Renderer part = armorRenderers[slot];
		part.enabled = material != ItemMaterial.None;
		if (part.enabled)
		{
			part.material = materials[(int)material];
		}
	}
}
