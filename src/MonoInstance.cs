using UnityEngine;

// Scene singleton: the component registers itself as the instance of its type when it wakes.
public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
	public static T instance;

	protected void Awake()
	{
		instance = (T)this;
	}
}
