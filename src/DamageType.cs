/// <summary>
/// Damage sources as bit flags, so a hit can carry an extra effect (Entity | Frozen).
/// </summary>
[System.Flags]
public enum DamageType
{
	Fall = 1,
	Entity = 2,
	Cactus = 4,
	Burning = 8,
	Frozen = 16,
	Hunger = 32
}
