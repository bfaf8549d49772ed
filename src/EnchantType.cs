/// <summary>
/// Sword enchantment; ChangeItemMaterial uses block (int)value of five materials, None first.
/// </summary>
public enum EnchantType
{
	None,
	Fire,
	Ice,
	Arcana
}
