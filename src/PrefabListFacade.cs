/*
 * Indexed counterpart of PrefabFacade that returns a new instance of entry index, taken from
 * prefabs or, when isInstanceByName is set, loaded from Resources by prefabNames. An index past
 * the end of the array in use returns null. By-name prefabs load on first use into a cache array
 * sized to prefabNames.
 */
using UnityEngine;
using System;

[Serializable]
public class PrefabListFacade
{
    public GameObject[] prefabs;
    public string[] prefabNames;
    public bool isInstanceByName;

    GameObject[] loadedPrefabs;

    public GameObject Instantiate(int index)
    {
        if (isInstanceByName)
        {
            if (index >= prefabNames.Length)
            {
                return null;
            }

            if (loadedPrefabs == null)
            {
                loadedPrefabs = new GameObject[prefabNames.Length];                
            }
            if(loadedPrefabs[index] == null)
            {
                loadedPrefabs[index] = Resources.Load(prefabNames[index]) as GameObject;
            }
            return UnityEngine.Object.Instantiate(loadedPrefabs[index]) as GameObject;
        }
        else
        {
            if (index >= prefabs.Length)
            {
                return null;
            }

            return UnityEngine.Object.Instantiate(prefabs[index]) as GameObject;
        }
    }
}
