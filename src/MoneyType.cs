// The two currencies; the values are the numbers the data tables use (0 coin, 1 gem).
public enum MoneyType
{
	Coin = 0,
	Gem = 1,
}
