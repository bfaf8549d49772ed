// What a purchase confirmation was opened for.
public enum JumpType
{
	Inventory,
	SkillReset,
	ShopRefresh,
	Mount,
}
