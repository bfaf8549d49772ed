// Part of the engine stand-in: finds and calls script messages (Awake, Update, SendMessage...) by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// Script classes end where the engine's own base classes begin.
		internal static bool IsEngineBase(Type type)
		{
			return type == null || type == typeof(object) || type == typeof(Object) || type == typeof(Component)
				|| type == typeof(Behaviour) || type == typeof(MonoBehaviour);
		}

		// Method with that name and parameter count, most-derived class first (any access level).
		internal static MethodInfo Find(Type type, string name, int parameterCount)
		{
			Dictionary<string, MethodInfo> methods;
			if (parameterCount == 0 && cache.TryGetValue(type, out methods) && methods.TryGetValue(name, out MethodInfo cached))
			{
				return cached;
			}
			MethodInfo found = null;
			for (Type t = type; found == null && !IsEngineBase(t); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Declared))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
					{
						found = m;
						break;
					}
				}
			}
			if (parameterCount == 0)
			{
				if (!cache.TryGetValue(type, out methods))
				{
					methods = new Dictionary<string, MethodInfo>();
					cache[type] = methods;
				}
				methods[name] = found;
			}
			return found;
		}

		// Calls a parameterless message if the component has it; exceptions are logged like Unity does.
		internal static object Call(Component target, string name)
		{
			MethodInfo method = Find(target.GetType(), name, 0);
			return method == null ? null : Invoke(target, method, null);
		}

		internal static object Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		// SendMessage to every component of an active object: a one-argument method taking the value,
		// else a parameterless one. Returns whether any component received it.
		internal static bool Send(GameObject go, string name, object value)
		{
			if (Object.IsNull(go) || !go.activeInHierarchy)
			{
				return false;
			}
			bool received = false;
			foreach (Component c in go.componentList.ToArray())
			{
				if (c.destroyed)
				{
					continue;
				}
				MethodInfo method = FindForValue(c.GetType(), name, value);
				if (method == null)
				{
					continue;
				}
				received = true;
				object[] args = null;
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 1)
				{
					Type type = parameters[0].ParameterType;
					args = new object[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
				}
				Invoke(c, method, args);
			}
			return received;
		}

		static MethodInfo FindForValue(Type type, string name, object value)
		{
			for (Type t = type; !IsEngineBase(t); t = t.BaseType)
			{
				MethodInfo none = null;
				MethodInfo one = null;
				foreach (MethodInfo m in t.GetMethods(Declared))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					ParameterInfo[] parameters = m.GetParameters();
					if (parameters.Length == 0)
					{
						none = m;
					}
					else if (parameters.Length == 1 && (value == null || parameters[0].ParameterType.IsInstanceOfType(value)))
					{
						one = m;
					}
				}
				if (value != null && one != null)
				{
					return one;
				}
				if (none != null || one != null)
				{
					return none ?? one;
				}
			}
			return null;
		}

		internal static void CheckReceiver(bool received, string name, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}
	}
}
