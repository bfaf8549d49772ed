using UnityEngine;

/// <summary>
/// Pooled short effects (love hearts, smoke, fire) shown at a point or attached to a transform.
/// </summary>
public class SimpleEffectPool : MonoInstance<SimpleEffectPool>
{
	public GameObject CreateSimple(SimpleEffectType type, Vector3 position)
	{
		throw new System.NotImplementedException();
	}

	public GameObject CreateSimple(SimpleEffectType type, Transform parent)
	{
		throw new System.NotImplementedException();
	}
}
