// Part of the engine stand-in: Object.Instantiate, a copy of a GameObject tree whose internal
// references point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class ObjectCopier
	{
		const int MaxDepth = 8;

		internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			Component sourceComponent = original as Component;
			if ((object)sourceComponent != null)
			{
				source = sourceComponent.m_gameObject;
			}
			if ((object)source == null)
			{
				return original.CloneAsset();
			}
			EngineHost.FlushPrefabFill();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			// Awake/OnEnable of the copy run once it is complete.
			EngineHost.BeginBatch();
			try
			{
				GameObject copy = CopyTree(source, null, map, sources);
				copy.name = source.name + "(Clone)";
				foreach (Component from in sources)
				{
					Component to = (Component)map[from];
					foreach (FieldInfo field in FieldFiller.CopyFields(from.GetType()))
					{
						field.SetValue(to, Remap(field.GetValue(from), map, 0));
					}
				}
				if (placed)
				{
					copy.m_transform.position = position;
					copy.m_transform.rotation = rotation;
				}
				return map[original];
			}
			finally
			{
				EngineHost.EndBatch(false);
			}
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(source.name);
			go.m_activeSelf = source.m_activeSelf;
			go.layer = source.layer;
			go.tag = source.tag;
			Transform t = go.m_transform;
			Transform st = source.m_transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if ((object)parent != null)
			{
				t.m_parent = parent;
				parent.children.Add(t);
			}
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.componentList)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component copy = go.AddComponentRaw(c.GetType());
				if (c is Behaviour)
				{
					((Behaviour)copy).m_enabled = ((Behaviour)c).m_enabled;
				}
				copy.filled = c.filled;
				map[c] = copy;
				sources.Add(c);
			}
			foreach (Transform child in st.children)
			{
				if (!child.m_gameObject.destroyed)
				{
					CopyTree(child.m_gameObject, t, map, sources);
				}
			}
			return go;
		}

		// Engine objects inside the copied tree are swapped for their copies; arrays, lists and
		// [Serializable] objects are copied; anything else is shared.
		static object Remap(object value, Dictionary<Object, Object> map, int depth)
		{
			// A null stays null here, while Unity's serializer gives the copy a fresh default
			// instance for a null field of a [Serializable] class type.
			if (value == null)
			{
				return null;
			}
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array array = (Array)value;
				Type element = type.GetElementType();
				// Multidimensional arrays are cloned here, though Unity does not serialize them
				// and so does not carry them into an Instantiate copy.
				if (array.Rank != 1 || element.IsPrimitive || element.IsEnum || element == typeof(string)
					|| element.IsValueType)
				{
					return array.Clone();
				}
				Array copy = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Remap(array.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type, list.Count);
				foreach (object item in list)
				{
					copy.Add(Remap(item, map, depth + 1));
				}
				return copy;
			}
			if (depth < MaxDepth && FieldFiller.IsSerializableClass(type))
			{
				object copy;
				try
				{
					copy = Activator.CreateInstance(type, true);
				}
				catch (MissingMethodException)
				{
					copy = RuntimeHelpers.GetUninitializedObject(type);
				}
				foreach (FieldInfo field in FieldFiller.CopyFields(type))
				{
					field.SetValue(copy, Remap(field.GetValue(value), map, depth + 1));
				}
				return copy;
			}
			return value;
		}
	}
}
