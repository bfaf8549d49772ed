/*
 * Swaps the material on every listed child renderer to match an item's material, and optionally
 * its enchantment.
 */
using UnityEngine;

public class ChangeItemMaterial : MonoBehaviour{

	public Renderer[] childRenderers;
	public Material[] itemMaterials;

	public void SetMaterial(ItemMaterial itemMaterial){
		if (itemMaterial != ItemMaterial.Null) {
			for (int i = 0; i < childRenderers.Length; i++) {
				childRenderers [i].material = itemMaterials [(int)itemMaterial - 1];
			}
		}
	}

	/// <summary>
	/// Materials are grouped five per enchant type, so material 2 with enchant 1 uses index 1 + 5 =
	/// 6. Null, or an index past the array, leaves the materials unchanged.
	/// </summary>
	public void SetMaterial(ItemMaterial itemMaterial, EnchantType enchantType){
		if (itemMaterial != ItemMaterial.Null) {
			int enchantIndex = (int)enchantType;
			if ((int)itemMaterial - 1 + 5 * enchantIndex < itemMaterials.Length) {
				for (int i = 0; i < childRenderers.Length; i++) {
					childRenderers [i].material = itemMaterials [(int)itemMaterial - 1 + 5 * enchantIndex];
				}
			}
		}
	}
}
