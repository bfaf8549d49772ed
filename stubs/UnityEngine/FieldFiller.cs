// Part of the engine stand-in: does what a scene file would for the references of components that a
// scene builder adds, and lists the serialized fields that Instantiate copies.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class FieldFiller
	{
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		const int MaxDepth = 8;

		static readonly Dictionary<Type, FieldInfo[]> fillCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> copyCache = new Dictionary<Type, FieldInfo[]>();
		// References that the scene keeps empty (EngineHost.LeaveEmpty).
		internal static readonly HashSet<KeyValuePair<Component, string>> empty = new HashSet<KeyValuePair<Component, string>>();

		// Fills each null serialized GameObject/Transform/Component field of the component with
		// (a) the direct child named like the field, (b) the nearest ancestor carrying the type,
		// (c) for MonoInstance<> types any scene object carrying it, (d) a new child named like the
		// field carrying it (filled the same way, up to MaxDepth levels).
		// Like a scene file, null serialized arrays, lists and strings become empty and null
		// [Serializable] objects new ones.
		internal static void Fill(Component component, int depth)
		{
			component.filled = true;
			foreach (FieldInfo field in CopyFields(component.GetType()))
			{
				if (field.DeclaringType.Namespace != "UnityEngine" && field.GetValue(component) == null)
				{
					object empty = EmptyValue(field.FieldType);
					if (empty != null)
					{
						field.SetValue(component, empty);
					}
				}
			}
			foreach (FieldInfo field in FillFields(component.GetType()))
			{
				if (!Object.IsNull(field.GetValue(component) as Object) || empty.Contains(new KeyValuePair<Component, string>(component, field.Name)))
				{
					continue;
				}
				Object value = Resolve(component, field.Name, field.FieldType, depth);
				if (!Object.IsNull(value))
				{
					field.SetValue(component, value);
				}
			}
		}

		static Object Resolve(Component owner, string fieldName, Type type, int depth)
		{
			bool isGameObject = type == typeof(GameObject);
			bool isTransform = type == typeof(Transform);
			Transform child = null;
			foreach (Transform t in owner.transform.children)
			{
				if (!t.m_gameObject.destroyed && t.m_gameObject.name == fieldName)
				{
					child = t;
					break;
				}
			}
			if ((object)child != null)
			{
				if (isGameObject)
				{
					return child.m_gameObject;
				}
				if (isTransform)
				{
					return child;
				}
				Component onChild = child.m_gameObject.GetComponent(type);
				if (onChild != null)
				{
					return onChild;
				}
			}
			if (!isGameObject && !isTransform)
			{
				for (Transform p = owner.transform.m_parent; (object)p != null; p = p.m_parent)
				{
					Component onParent = p.m_gameObject.GetComponent(type);
					if (onParent != null)
					{
						return onParent;
					}
				}
				if (IsMonoInstance(type))
				{
					Object[] found = EngineHost.FindObjects(type, true, true);
					if (found.Length > 0)
					{
						return found[0];
					}
				}
				if (type.IsAbstract || Messages.IsEngineBase(type))
				{
					return null;
				}
			}
			if (depth >= MaxDepth)
			{
				return null;
			}
			GameObject go;
			if ((object)child != null)
			{
				go = child.m_gameObject;
			}
			else
			{
				go = new GameObject(fieldName);
				go.m_transform.SetParent(owner.transform, false);
			}
			if (isGameObject)
			{
				return go;
			}
			if (isTransform)
			{
				return go.m_transform;
			}
			Component added = go.AddComponent(type);
			foreach (Component c in go.componentList.ToArray())
			{
				if (!c.filled && !(c is Transform))
				{
					Fill(c, depth + 1);
				}
			}
			return added;
		}

		static object EmptyValue(Type type)
		{
			if (type == typeof(string))
			{
				return "";
			}
			if (type.IsArray)
			{
				return Array.CreateInstance(type.GetElementType(), 0);
			}
			if ((type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) || IsSerializableClass(type))
			{
				try
				{
					return Activator.CreateInstance(type, true);
				}
				catch (MissingMethodException)
				{
				}
			}
			return null;
		}

		static bool IsMonoInstance(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition().Name == "MonoInstance`1")
				{
					return true;
				}
			}
			return false;
		}

		// Script classes from the most basic to the most derived, up to the engine base classes.
		static List<Type> ScriptChain(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; !Messages.IsEngineBase(t); t = t.BaseType)
			{
				chain.Insert(0, t);
			}
			return chain;
		}

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static FieldInfo[] FillFields(Type type)
		{
			FieldInfo[] fields;
			if (fillCache.TryGetValue(type, out fields))
			{
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (Type t in ScriptChain(type))
			{
				if (t.Namespace == "UnityEngine")
				{
					continue;
				}
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					Type ft = f.FieldType;
					if (IsSerialized(f) && !f.IsDefined(typeof(HideInInspector), false)
						&& (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)))
					{
						list.Add(f);
					}
				}
			}
			fields = list.ToArray();
			fillCache[type] = fields;
			return fields;
		}

		// Fields Instantiate copies: the serialized ones of script and [Serializable] classes, and
		// every field of engine component classes (their state stands for native data).
		internal static FieldInfo[] CopyFields(Type type)
		{
			FieldInfo[] fields;
			if (copyCache.TryGetValue(type, out fields))
			{
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (Type t in ScriptChain(type))
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (engine ? (!f.IsStatic && !f.IsInitOnly) : (IsSerialized(f) && IsSerializableType(f.FieldType)))
					{
						list.Add(f);
					}
				}
			}
			fields = list.ToArray();
			copyCache[type] = fields;
			return fields;
		}

		// The value types Unity serializes: primitives, enums, strings, structs, engine objects,
		// arrays and List<T> of those, and [Serializable] classes (not delegates or dictionaries).
		static bool IsSerializableType(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return IsSerializableType(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializableType(t.GetGenericArguments()[0]);
			}
			return IsSerializableClass(t);
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.Assembly != typeof(object).Assembly
				&& !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}
	}
}
