/*
 * Keeps one 36-slot ItemPackage per chest position and reuses cleared packages from a pool.
 * Register takes a package from the pool or makes a new one, records it by position, and adds it
 * to the chunk found by shifting x and z right by 4. Unregister clears the package and returns it
 * to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChestPackageController
{
	private const int CHEST_PACKAGE_CAPACITY = 36;

	private Stack<ItemPackage> packagePool = new Stack<ItemPackage>();
	private Dictionary<Vector3i, ItemPackage> usingPackageDictionary = new Dictionary<Vector3i, ItemPackage>();

	public ItemPackage GetPackage(Vector3i key) {
		if (!usingPackageDictionary.ContainsKey(key)) return null;
		return usingPackageDictionary[key];
	}

	public ItemPackage Register(Vector3i key) {
		// An already registered position returns null and leaves the existing package untouched.
		if (usingPackageDictionary.ContainsKey(key)) return null;

		ItemPackage package = null;
		if (packagePool.Count > 0) {
			package = packagePool.Pop();
		} else {
			package = new ItemPackage(CHEST_PACKAGE_CAPACITY);
		}

		if (package != null) {
			usingPackageDictionary.Add(key, package);
			
			int chunkX = key.x >> 4;
			int chunkZ = key.z >> 4;
			MonoInstance<World>.instance.map.GetChunk(chunkX, chunkZ).AddChestPackage(key, package);
		}

		return package;
	}

	public void Unregister(Vector3i key, bool clearChunkData) {
		if (usingPackageDictionary.ContainsKey(key)) {
			ItemPackage package = usingPackageDictionary[key];
			package.Clear();
			packagePool.Push(package);

			usingPackageDictionary.Remove(key);

			// When clearChunkData is false, the chunk's entry for this position is left as it is.
			if (clearChunkData) {
				int chunkX = key.x >> 4;
				int chunkZ = key.z >> 4;
				MonoInstance<World>.instance.map.GetChunk(chunkX, chunkZ).RemoveChestPackage(key, package);
			}
		}
	}
}
