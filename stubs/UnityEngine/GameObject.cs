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

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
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
				foreach (Type needed in new Type[] { require.m_Type0, require.m_Type1, require.m_Type2 })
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

		public Component GetComponent(string type)
		{
			foreach (Component c in componentList)
			{
				if (c.GetType().Name == type)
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

		public Component[] GetComponents(Type type)
		{
			return componentList.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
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

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; (object)t != null; t = t.m_parent)
			{
				if (t.m_gameObject.activeInHierarchy)
				{
					T found = t.m_gameObject.GetComponent<T>();
					if (found != null)
					{
						return found;
					}
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messages.Send(this, methodName, value);
			Messages.CheckReceiver(received, methodName, options);
		}

		public void SendMessageUpwards(string methodName)
		{
			SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			SendMessageUpwards(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = m_transform; (object)t != null; t = t.m_parent)
			{
				received |= Messages.Send(t.m_gameObject, methodName, value);
			}
			Messages.CheckReceiver(received, methodName, options);
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			List<GameObject> nodes = new List<GameObject>();
			m_transform.CollectTree(nodes);
			bool received = false;
			foreach (GameObject node in nodes)
			{
				received |= Messages.Send(node, methodName, parameter);
			}
			Messages.CheckReceiver(received, methodName, options);
		}

		// Unity 4 component shortcuts.
		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		// Active object by name, or by slash path from a root.
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				GameObject found = EngineHost.Find(name.TrimStart('/'));
				return (found != null && found.activeInHierarchy) ? found : null;
			}
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
				{
					result.Add(go);
				}
			}
			return result.ToArray();
		}
	}
}
