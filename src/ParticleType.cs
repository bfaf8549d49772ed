/// <summary>
/// Particle kinds of ParticleController, in the order of its prefabList (ParticleCount values).
/// </summary>
public enum ParticleType
{
	TorchFire,
	PortalLight
}
