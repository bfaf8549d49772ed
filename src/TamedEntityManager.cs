using UnityEngine;

/// <summary>
/// The mounts of the world: which are unlocked, which one is chosen for summoning, and the
/// creatures the player tamed by feeding.
/// </summary>
public class TamedEntityManager : MonoBehaviour
{
	/// <summary>
	/// Mount slots, one page each on the mount tab; filled from Animal_Feeding, row i to slot i-1.
	/// </summary>
	public const int MOUNT_COUNT = 8;

	public TamedEntity[] entitiesCanBeTamed = new TamedEntity[MOUNT_COUNT];
	public int selectedEntity;

	public void AddTamedEntity(EntityLiving entity)
	{
		throw new System.NotImplementedException();
	}

	public FeedController GetFeedController(int index)
	{
		if(entitiesCanBeTamed[index] == null)
		{
			return null;
		}
		return entitiesCanBeTamed[index].feedController;
	}

	public float GetSummoningFavorabilityRatio(int index)
	{
		TamedEntity entity = entitiesCanBeTamed[index];
		return entity.summoningFavorability / entity.maxSummoningFavorability;
	}

	public bool IsEntityTamed(int entityID)
	{
		throw new System.NotImplementedException();
	}

	public void SetSelect(int index)
	{
		selectedEntity = index;
	}

	public void Summon()
	{
		throw new System.NotImplementedException();
	}

	public void UnlockTamedEntity(int index)
	{
		throw new System.NotImplementedException();
	}
}
