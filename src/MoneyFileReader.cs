using UnityEngine;

/// <summary>
/// Reads Money_Consumable: the price of one more package slot, by the current capacity. Columns:
/// capacity, money type (0 coin, 1 gem), price; row 0 is a header and row n is capacity n-1. The
/// item, food, flower and furniture packages share the table.
/// </summary>
public class MoneyFileReader
{
	private const string MONEY_CONSUMABLE_FILE_NAME = "Money_Consumable";

	public static bool SetConsumableMoney()
	{
		try
		{
			string[] rows = (Resources.Load(MONEY_CONSUMABLE_FILE_NAME) as TextAsset).text.Trim().Split(new char[] { '\n' });
			int[] tmpPrice = new int[rows.Length - 1];
			MoneyType[] tmpMoneyType = new MoneyType[rows.Length - 1];
			for (int i = 1; i < rows.Length; i++)
			{
				string[] col = rows[i].Trim().Split(new char[] { ',' });
				tmpMoneyType[i - 1] = (MoneyType)int.Parse(col[1]);
				tmpPrice[i - 1] = int.Parse(col[2]);
			}

			ItemPackage.expandPrice = tmpPrice;
			ItemPackage.expandMoneyType = tmpMoneyType;
			FoodPackage.expandPrice = tmpPrice;
			FoodPackage.expandMoneyType = tmpMoneyType;
			FlowerPackage.expandPrice = tmpPrice;
			FlowerPackage.expandMoneyType = tmpMoneyType;
			FurnaturePackage.expandPrice = tmpPrice;
			FurnaturePackage.expandMoneyType = tmpMoneyType;
		}
		catch (System.Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
			return false;
		}

		return true;
	}
}
