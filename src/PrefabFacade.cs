/*
 * Instantiates the inspector-assigned prefab, or, when isInstanceByName is set, one loaded from
 * Resources by prefabName and cached after its first successful load.
 */
using UnityEngine;

[System.Serializable]
public class PrefabFacade
{

    public GameObject prefab;
    public string prefabName;
    public bool isInstanceByName;

    GameObject loadedPrefab;

    public PrefabFacade()
    {
    }

    public GameObject Instantiate()
    {
        if (!isInstanceByName)
        {
            return Object.Instantiate(prefab) as GameObject;
        }
        else
        {
            if (loadedPrefab == null)
            {
                loadedPrefab = Resources.Load(prefabName) as GameObject;                
            }
            return Object.Instantiate(loadedPrefab) as GameObject;
        }
    }
}
