/// <summary>
/// One loot roll: the item id and its chance in percent.
/// </summary>
[System.Serializable]
public struct DropoutUnion
{
	public int id;
	public int probabilityPercentage;

	public DropoutUnion(int id, int probabilityPercentage)
	{
		this.id = id;
		this.probabilityPercentage = probabilityPercentage;
	}
}
