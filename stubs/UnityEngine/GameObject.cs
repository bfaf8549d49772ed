// Stand-in for UnityEngine.GameObject: named node of the scene with a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> componentList = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool prefabRoot;
		internal bool keepOnLoad;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			componentList.Add(m_transform);
			EngineHost.ObjectCreated(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		// Unity 4 API: reads activeInHierarchy, writes SetActive.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
				{
					if (!t.m_gameObject.m_activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		// Not part of a scene: a prefab registered by the host (or a child of one).
		internal bool IsPrefab
		{
			get { return m_transform.root.m_gameObject.prefabRoot; }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (was != activeInHierarchy)
			{
				EngineHost.PropagateActive(this, !was);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			List<GameObject> nodes = new List<GameObject>();
			m_transform.CollectTree(nodes);
			bool[] before = new bool[nodes.Count];
			for (int i = 0; i < nodes.Count; i++)
			{
				before[i] = nodes[i].activeInHierarchy;
			}
			foreach (GameObject node in nodes)
			{
				node.m_activeSelf = state;
			}
			for (int i = 0; i < nodes.Count; i++)
			{
				if (!nodes[i].destroyed && nodes[i].activeInHierarchy != before[i])
				{
					EngineHost.ActiveChanged(nodes[i], !before[i]);
				}
			}
		}

		/// <summary>
		/// Any string is compared as it stands; Unity reports an error for a tag that is not
		/// defined.
		/// </summary>
		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				// Only the first required type is added here; Unity also adds the second and third
				// types a RequireComponent names.
				foreach (Type needed in new Type[] { require.m_Type0 })
				{
					if (needed != null && GetComponent(needed) == null)
					{
						AddComponent(needed);
					}
				}
			}
			return AddComponentRaw(componentType);
		}

		internal Component AddComponentRaw(Type componentType)
		{
			Component component;
			try
			{
				component = (Component)Activator.CreateInstance(componentType, true);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				throw e.InnerException;
			}
			component.m_gameObject = this;
			componentList.Add(component);
			EngineHost.ComponentAdded(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in componentList)
			{
				if (c is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in componentList)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in componentList)
			{
				if (c is T found)
				{
					result.Add(found);
				}
			}
			return result.ToArray();
		}

		// Depth first, this object included; inactive objects only with includeInactive.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<GameObject> nodes = new List<GameObject>();
			m_transform.CollectTree(nodes);
			List<T> result = new List<T>();
			foreach (GameObject node in nodes)
			{
				if (includeInactive || node.activeInHierarchy)
				{
					result.AddRange(node.GetComponents<T>());
				}
			}
			return result.ToArray();
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messages.Send(this, methodName, value);
			Messages.CheckReceiver(received, methodName, options);
		}
	}
}
