using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pooled short effects (love hearts, smoke, fire) shown at a point or attached to a transform.
/// effectPrefabs is indexed by SimpleEffectType; a type without a prefab gets a plain object.
/// Effects other than fire hide themselves after lifeTime; fire stays until its owner hides it
/// (SetActiveRecursively(false)). A hidden effect goes back to the pool.
/// </summary>
public class SimpleEffectPool : MonoInstance<SimpleEffectPool>
{
	public GameObject[] effectPrefabs;
	public float lifeTime = 2.0f;

	private List<GameObject>[] pools;
	private List<GameObject> timedEffects = new List<GameObject>();
	private List<float> hideTimes = new List<float>();

	public GameObject CreateSimple(SimpleEffectType type, Vector3 position)
	{
		GameObject effect = Take(type, transform);
		effect.transform.position = position;
		return effect;
	}

	public GameObject CreateSimple(SimpleEffectType type, Transform parent)
	{
		GameObject effect = Take(type, parent);
		effect.transform.localPosition = Vector3.zero;
		return effect;
	}

	private GameObject Take(SimpleEffectType type, Transform parent)
	{
		int index = (int)type;
		if(pools == null)
		{
			pools = new List<GameObject>[System.Enum.GetValues(typeof(SimpleEffectType)).Length];
		}
		if(pools[index] == null)
		{
			pools[index] = new List<GameObject>();
		}
		GameObject effect = null;
		foreach(GameObject pooled in pools[index])
		{
			if(pooled != null && !pooled.activeSelf)
			{
				effect = pooled;
				break;
			}
		}
		if(effect == null)
		{
			if(effectPrefabs != null && index < effectPrefabs.Length && effectPrefabs[index] != null)
			{
				effect = Instantiate(effectPrefabs[index]) as GameObject;
			}
			else
			{
				effect = new GameObject(type.ToString());
			}
			pools[index].RemoveAll(pooled => pooled == null);
			pools[index].Add(effect);
		}
		effect.transform.parent = parent;
		effect.SetActiveRecursively(true);
		ParticleSystem particle = effect.GetComponent<ParticleSystem>();
		if(particle != null)
		{
			particle.Clear();
			particle.Play();
		}
		if(type != SimpleEffectType.Fire)
		{
			timedEffects.Add(effect);
			hideTimes.Add(Time.time + lifeTime);
		}
		return effect;
	}

	void Update()
	{
		for(int i = timedEffects.Count - 1; i >= 0; i--)
		{
			if(Time.time >= hideTimes[i])
			{
				if(timedEffects[i] != null)
				{
					timedEffects[i].SetActiveRecursively(false);
					timedEffects[i].transform.parent = transform;
				}
				timedEffects.RemoveAt(i);
				hideTimes.RemoveAt(i);
			}
		}
	}
}
