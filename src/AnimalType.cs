/// <summary>
/// Creature kinds, one per AnimalCreator pool. The order is the order of the prefab list and of
/// AnimalCreator.maxCountList (ANIMAL_COUNT = 19 values). Names the code does not use are plain
/// numbered placeholders.
/// </summary>
public enum AnimalType
{
	hen,
	animal1,
	animal2,
	animal3,
	animal4,
	animal5,
	hag,
	animal7,
	snowman,
	animal9,
	animal10,
	animal11,
	// The mount tutorial finds its horse as entity 12.
	horse,
	animal13,
	animal14,
	animal15,
	animal16,
	animal17,
	dragon
}
