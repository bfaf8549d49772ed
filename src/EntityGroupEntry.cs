/// <summary>
/// Holds an entity ID, a probability value and minimum and maximum group counts, copied unchanged
/// from the constructor arguments.
/// </summary>
public class EntityGroupEntry
{
	public EntityGroupEntry(int id, int probability, int minCount, int maxCount)
	{
		this.entityID = id;
		this.probabilityPermillage = probability;
		this.minGroupCount = minCount;
		this.maxGroupCount = maxCount;
	}

	public int entityID;

	public int probabilityPermillage;

	public int minGroupCount;

	public int maxGroupCount;
}
