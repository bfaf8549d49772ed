using UnityEngine;

/// <summary>
/// The template entities (prefab components) by entity id.
/// </summary>
public class EntityFactory : MonoInstance<EntityFactory>
{
	public Entity[] entityPrefabs;

	/// <summary>
	/// The template with that entityID, or null when there is none.
	/// </summary>
	public Entity GetEntityByID(int entityID)
	{
		for(int i = 0; i < entityPrefabs.Length; i++)
		{
			if(entityPrefabs[i] != null && entityPrefabs[i].entityID == entityID)
			{
				return entityPrefabs[i];
			}
		}
		return null;
	}
}
