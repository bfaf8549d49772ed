// Control surface of the engine stand-in for the host and the tests: the scene table, prefabs and
// the player loop (what Unity's runtime does around the game's scripts).
//
// Host API:
//   RegisterScene(name, builder)  registers a scene builder (Application.LoadLevel(name) runs it).
//   LoadScene(name)               now: destroys the scene objects (not DontDestroyOnLoad ones, not
//                                 prefabs), runs the builder, fills the serialized references of
//                                 the components it added, then Awake/OnEnable in creation order.
//   CreatePrefab(name)            a GameObject outside the scene (never awake, never updated, kept
//                                 by LoadScene), returned by Resources.Load(name); its components'
//                                 references are filled like a scene's.
//   Frame() / Frames(n)           runs frames of 1/30 s: Start, Update, coroutines,
//                                 LateUpdate, OnGUI, end-of-frame coroutines, destroys, LoadLevel.
//   RootObjects                   scene roots (active or not, DontDestroyOnLoad ones included) in
//                                 creation order.
//   Find(path)                    object by slash path of names from a root, inactive included.
//   quitRequested                 set by Application.Quit.
//   currentScene                  name of the scene loaded last.
//   onLog                         every line Debug writes.
//   Reset()                       for tests: destroys everything (prefabs too), forgets scenes and
//                                 prefabs, resets Time, Input, Screen and the quit flag, re-reads
//                                 GAME_DATA and the PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static bool quitRequested;
		public static event Action<string> onLog;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Component> prefabFill = new List<Component>();
		// Components whose Awake waits for the end of a scene build or an Instantiate.
		static List<Component> batch;
		static int batchDepth;

		internal static string pendingLevel;
		internal static bool inEndOfFrame;

		public static string currentScene { get; private set; }

		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
		}

		public static void LoadScene(string name)
		{
			Action builder;
			if (name == null || !scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && (object)go.m_transform.m_parent == null && !go.prefabRoot && !go.keepOnLoad)
				{
					DestroyNow(go);
				}
			}
			pendingDestroy.RemoveAll(o => Object.IsNull(o));
			Compact();
			currentScene = name;
			BeginBatch();
			try
			{
				builder();
			}
			finally
			{
				EndBatch(true);
			}
		}

		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefabRoot = true;
			prefabs[name] = go;
			return go;
		}

		// Keeps a reference of a component that a scene builder adds empty, as a scene file may.
		public static void LeaveEmpty(Component component, string field)
		{
			FieldFiller.empty.Add(new KeyValuePair<Component, string>(component, field));
		}

		public static IEnumerable<GameObject> RootObjects
		{
			get
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (GameObject go in objects)
				{
					if (!go.destroyed && (object)go.m_transform.m_parent == null && !go.prefabRoot)
					{
						roots.Add(go);
					}
				}
				return roots;
			}
		}

		public static GameObject Find(string path)
		{
			List<Transform> roots = new List<Transform>();
			foreach (GameObject go in RootObjects)
			{
				roots.Add(go.m_transform);
			}
			Transform found = Transform.FindPath(roots, path.Split('/'), 0);
			return (object)found == null ? null : found.m_gameObject;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			FlushPrefabFill();
			Time.Advance();
			Input.BeginFrame();
			// Start before a behaviour's first Update (also for those started during this pass).
			for (int i = 0; i < behaviours.Count; i++)
			{
				Behaviour b = behaviours[i];
				if (!b.started && Runs(b))
				{
					b.started = true;
					IEnumerator routine = Messages.Call(b, "Start") as IEnumerator;
					if (routine != null && b is MonoBehaviour)
					{
						((MonoBehaviour)b).StartCoroutine(routine);
					}
				}
			}
			RunMessage("Update");
			RunCoroutines(false);
			RunMessage("LateUpdate");
			RunMessage("OnGUI");
			inEndOfFrame = true;
			RunCoroutines(true);
			inEndOfFrame = false;
			RunDestroys();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
			Compact();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && (object)go.m_transform.m_parent == null)
				{
					DestroyNow(go);
				}
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			prefabFill.Clear();
			FieldFiller.empty.Clear();
			batch = null;
			batchDepth = 0;
			scenes.Clear();
			prefabs.Clear();
			Resources.ClearCache();
			currentScene = null;
			pendingLevel = null;
			inEndOfFrame = false;
			quitRequested = false;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			PlayerPrefs.Reload();
		}

		internal static void RaiseLog(string line)
		{
			Action<string> handler = onLog;
			if (handler != null)
			{
				handler(line);
			}
		}

		static bool Runs(Behaviour b)
		{
			return !b.destroyed && b.awoken && b.m_enabled && b.m_gameObject.activeInHierarchy;
		}

		static void RunMessage(string name)
		{
			int count = behaviours.Count;
			for (int i = 0; i < count; i++)
			{
				Behaviour b = behaviours[i];
				if (b.started && Runs(b))
				{
					MethodInfo method = Messages.Find(b.GetType(), name, 0);
					if (method != null)
					{
						Messages.Invoke(b, method, null);
					}
				}
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			int count = coroutines.Count;
			for (int i = 0; i < count; i++)
			{
				Coroutine c = coroutines[i];
				if (c.done)
				{
					continue;
				}
				if (c.owner.destroyed)
				{
					c.done = true;
					continue;
				}
				if (c.Ready(endOfFrame))
				{
					c.Step();
				}
			}
		}

		static void Compact()
		{
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		// ---- objects and components ----

		internal static void ObjectCreated(GameObject go)
		{
			objects.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			Behaviour b = c as Behaviour;
			if ((object)b != null)
			{
				behaviours.Add(b);
			}
			if (batch != null)
			{
				batch.Add(c);
			}
			else if (c.m_gameObject.IsPrefab)
			{
				prefabFill.Add(c);
			}
			else if (c.m_gameObject.activeInHierarchy)
			{
				Wake(c);
			}
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			Messages.Call(c, "Awake");
			Behaviour b = c as Behaviour;
			if ((object)b != null && !b.destroyed && b.m_enabled && b.m_gameObject.activeInHierarchy)
			{
				Messages.Call(b, "OnEnable");
			}
		}

		internal static void BeginBatch()
		{
			if (batchDepth++ == 0)
			{
				batch = new List<Component>();
			}
		}

		// Ends a batch; the outermost one fills references (scene build) and wakes its components.
		internal static void EndBatch(bool fill)
		{
			if (batchDepth == 1 && fill)
			{
				for (int i = 0; i < batch.Count; i++)
				{
					if (!batch[i].filled && !batch[i].destroyed)
					{
						FieldFiller.Fill(batch[i], 0);
					}
				}
			}
			if (--batchDepth > 0)
			{
				return;
			}
			List<Component> list = batch;
			batch = null;
			for (int i = 0; i < list.Count; i++)
			{
				Component c = list[i];
				if (!c.destroyed && !c.awoken && !c.m_gameObject.IsPrefab && c.m_gameObject.activeInHierarchy)
				{
					Wake(c);
				}
			}
		}

		internal static void FlushPrefabFill()
		{
			for (int i = 0; i < prefabFill.Count; i++)
			{
				if (!prefabFill[i].filled && !prefabFill[i].destroyed)
				{
					FieldFiller.Fill(prefabFill[i], 0);
				}
			}
			prefabFill.Clear();
		}

		// The object (and its active children) became active or inactive in the hierarchy.
		internal static void PropagateActive(GameObject go, bool nowActive)
		{
			ActiveChanged(go, nowActive);
			foreach (Transform child in go.m_transform.children.ToArray())
			{
				if (child.m_gameObject.m_activeSelf)
				{
					PropagateActive(child.m_gameObject, nowActive);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.componentList.ToArray())
			{
				if (c.destroyed || go.activeInHierarchy != nowActive)
				{
					continue;
				}
				Behaviour b = c as Behaviour;
				if (nowActive)
				{
					if (!c.awoken)
					{
						if (batch != null)
						{
							if (!batch.Contains(c))
							{
								batch.Add(c);
							}
						}
						else if (!go.IsPrefab)
						{
							Wake(c);
						}
					}
					else if ((object)b != null && b.m_enabled)
					{
						Messages.Call(b, "OnEnable");
					}
				}
				else if (c.awoken && (object)b != null)
				{
					if (b.m_enabled)
					{
						Messages.Call(b, "OnDisable");
					}
					MonoBehaviour mb = b as MonoBehaviour;
					if ((object)mb != null)
					{
						mb.StopAllCoroutines();
					}
				}
			}
		}

		// Live scene objects (not prefabs), in creation order.
		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in objects)
			{
				if (!go.destroyed && !go.IsPrefab)
				{
					result.Add(go);
				}
			}
			return result;
		}

		internal static Object[] FindObjects(Type type, bool firstOnly)
		{
			return FindObjects(type, firstOnly, false);
		}

		internal static Object[] FindObjects(Type type, bool firstOnly, bool includeInactive)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in SceneObjects())
			{
				if (!includeInactive && !go.activeInHierarchy)
				{
					continue;
				}
				if (type == typeof(GameObject))
				{
					result.Add(go);
				}
				foreach (Component c in go.componentList)
				{
					if (!c.destroyed && type.IsInstanceOfType(c))
					{
						result.Add(c);
					}
				}
				if (firstOnly && result.Count > 0)
				{
					break;
				}
			}
			return result.ToArray();
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj)
		{
			if (!Object.IsNull(obj))
			{
				pendingDestroy.Add(obj);
			}
		}

		static void RunDestroys()
		{
			for (int i = 0; i < pendingDestroy.Count; i++)
			{
				if (!Object.IsNull(pendingDestroy[i]))
				{
					DestroyNow(pendingDestroy[i]);
				}
			}
			pendingDestroy.Clear();
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if ((object)go != null)
			{
				DestroyTree(go, go.activeInHierarchy);
				Transform parent = go.m_transform.m_parent;
				if ((object)parent != null)
				{
					parent.children.Remove(go.m_transform);
					go.m_transform.m_parent = null;
				}
			}
			else if ((object)component != null)
			{
				DestroyComponent(component);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		// OnDisable (when active) before the children go, OnDestroy after, for awoken components.
		static void DestroyTree(GameObject go, bool active)
		{
			if (go.destroyed)
			{
				return;
			}
			Component[] components = go.componentList.ToArray();
			if (active)
			{
				foreach (Component c in components)
				{
					Behaviour b = c as Behaviour;
					if ((object)b != null && b.awoken && b.m_enabled && !b.destroyed)
					{
						Messages.Call(b, "OnDisable");
					}
				}
			}
			foreach (Transform child in go.m_transform.children.ToArray())
			{
				DestroyTree(child.m_gameObject, active && child.m_gameObject.m_activeSelf);
			}
			foreach (Component c in components)
			{
				if (!c.destroyed)
				{
					if (c.awoken)
					{
						Messages.Call(c, "OnDestroy");
					}
					c.destroyed = true;
				}
			}
			go.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
				return;
			}
			Behaviour b = c as Behaviour;
			if ((object)b != null && b.awoken && b.m_enabled && c.m_gameObject.activeInHierarchy)
			{
				Messages.Call(b, "OnDisable");
			}
			if (c.awoken)
			{
				Messages.Call(c, "OnDestroy");
			}
			c.destroyed = true;
			c.m_gameObject.componentList.Remove(c);
		}
	}
}
