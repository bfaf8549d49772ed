// Stand-in for the NGUI UI library: NGUITools, helpers for activating and adding UI objects.
using UnityEngine;

public static class NGUITools
{
	// Activating an object whose children are all inactive activates them too (NGUI's
	// compatibility with the Unity 3.5 active state); deactivating touches only the object.
	public static void SetActive(GameObject go, bool state)
	{
		if(go == null)
		{
			return;
		}
		if(state)
		{
			Activate(go.transform);
		}
		else
		{
			go.SetActive(false);
		}
	}

	private static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for(int i = 0; i < t.childCount; i++)
		{
			if(t.GetChild(i).gameObject.activeSelf)
			{
				return;
			}
		}
		for(int i = 0; i < t.childCount; i++)
		{
			Activate(t.GetChild(i));
		}
	}

	// A copy of prefab under parent, at the parent's origin, with the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if(go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// The first T on go or its ancestors.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if(go == null)
		{
			return null;
		}
		for(Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.gameObject.GetComponent<T>();
			if(comp != null)
			{
				return comp;
			}
		}
		return null;
	}
}
