/// <summary>
/// Spawn list category of a biome.
/// </summary>
public enum EntityLivingType
{
	Animal
}
