// Stand-in for UnityEngine.Component: something attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		// Awake has run; serialized fields were filled (scene build / prefab).
		internal bool awoken;
		internal bool filled;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.m_transform; }
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>(false);
		}

		// Unity 4 component shortcuts.
		public Animation animation
		{
			get { return m_gameObject.GetComponent<Animation>(); }
		}

		public Renderer renderer
		{
			get { return m_gameObject.GetComponent<Renderer>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return m_gameObject.GetComponent<ParticleSystem>(); }
		}
	}
}
