/// <summary>
/// Projectile kinds; the int value indexes ProjectileFactory.projectilePrefabs (9 values).
/// Arrow is 0, so a skill manager with no magic learned reports Arrow.
/// </summary>
public enum ProjectileType
{
	Arrow,
	Fireball,
	IceLance,
	Arcana,
	HagMagic,
	Poison,
	Vampire,
	Snowball,
	DragonFire
}
