/// <summary>
/// A recipe drawing sold for coins or gems (one row of Item_Drawing). Whether it is unlocked is
/// kept by GlobalDataFile.
/// </summary>
public class CompoundDrawing
{
	public MoneyType moneyType;
	public int price;
	public bool isUnlocked;

	public CompoundDrawing(MoneyType moneyType, int price)
	{
		this.moneyType = moneyType;
		this.price = price;
	}

	public void SetUnlockState(bool unlocked)
	{
		isUnlocked = unlocked;
	}
}
