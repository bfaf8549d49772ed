// Stand-in for UnityEngine.Resources: files under <binaries>/Resources/ load as TextAssets, prefabs
// come from EngineHost.CreatePrefab, any other asset is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			GameObject prefab;
			if (EngineHost.prefabs.TryGetValue(path, out prefab) && !prefab.destroyed)
			{
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					return prefab;
				}
				if (typeof(Component).IsAssignableFrom(type))
				{
					return prefab.GetComponent(type);
				}
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null)
				{
					return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
				}
			}
			if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				return null;
			}
			// Missing assets of other types yield a blank object cached per type and path, where
			// Unity's Resources.Load returns null.
			string key = type.FullName + ":" + path;
			Object placeholder;
			if (!placeholders.TryGetValue(key, out placeholder))
			{
				try
				{
					placeholder = (Object)Activator.CreateInstance(type, true);
				}
				catch (MissingMethodException)
				{
					placeholder = (Object)RuntimeHelpers.GetUninitializedObject(type);
				}
				placeholder.name = Path.GetFileName(path);
				placeholders[key] = placeholder;
			}
			return placeholder;
		}

		// Resources/<path>.<any extension>, names compared without regard to case.
		static string FindFile(string path)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			string folder = Path.GetDirectoryName(path);
			string directory = string.IsNullOrEmpty(folder) ? root : Path.Combine(root, folder);
			if (!Directory.Exists(directory))
			{
				return null;
			}
			string name = Path.GetFileName(path);
			string[] files = Directory.GetFiles(directory);
			Array.Sort(files, StringComparer.Ordinal);
			string caseless = null;
			foreach (string file in files)
			{
				string stem = Path.GetFileNameWithoutExtension(file);
				if (stem == name)
				{
					return file;
				}
				if (caseless == null && string.Equals(stem, name, StringComparison.OrdinalIgnoreCase))
				{
					caseless = file;
				}
			}
			return caseless;
		}

		internal static void ClearCache()
		{
			placeholders.Clear();
		}
	}
}
