// Stand-in for UnityEngine.Object: base of engine objects; a destroyed object compares equal to null.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId;

		internal int instanceId;
		internal bool destroyed;
		string objectName = "";

		public Object()
		{
			instanceId = Interlocked.Increment(ref nextInstanceId);
		}

		// A component's name is its GameObject's name.
		public string name
		{
			// Reading the name of a destroyed object here still returns its stored name, whereas
			// Unity throws a MissingReferenceException for a destroyed object.
			get
			{
				Component component = this as Component;
				if ((object)component != null && (object)component.m_gameObject != null)
				{
					return component.m_gameObject.name;
				}
				return objectName;
			}
			set
			{
				Component component = this as Component;
				if ((object)component != null && (object)component.m_gameObject != null)
				{
					component.m_gameObject.name = value;
					return;
				}
				objectName = value;
			}
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null)
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		// Shallow copy of a plain asset (Material, Mesh...) with a fresh identity.
		internal Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = Interlocked.Increment(ref nextInstanceId);
			copy.destroyed = false;
			copy.objectName = objectName + "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			return ObjectCopier.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return ObjectCopier.Instantiate(original, true, position, rotation);
		}

		// Takes effect at the end of the frame (after t seconds of game time when given).
		public static void Destroy(Object obj)
		{
			EngineHost.ScheduleDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component component = target as Component;
			if ((object)component != null)
			{
				go = component.gameObject;
			}
			if (!IsNull(go))
			{
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = EngineHost.FindObjects(type, true);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return EngineHost.FindObjects(type, false);
		}
	}
}
