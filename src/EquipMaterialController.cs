using UnityEngine;

/// <summary>
/// Shows the material of the armour worn in each of the five slots on the player model.
/// </summary>
public class EquipMaterialController : MonoBehaviour
{
	public void ChangeMaterial(int slot, ItemMaterial material)
	{
		throw new System.NotImplementedException();
	}
}
