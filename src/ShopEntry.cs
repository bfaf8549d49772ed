/// <summary>
/// One shop offer: amount of itemID for price in moneyType.
/// </summary>
public class ShopEntry
{
	public int itemID;
	public int amount;
	public MoneyType moneyType;
	public int price;
	public bool isSoldOut;
}
