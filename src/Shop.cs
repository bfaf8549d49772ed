/// <summary>
/// The shop's ten offers, restocked on a timer, and buying and selling against the player's money.
/// </summary>
public class Shop
{
	public bool BuyFromShop(EntityPlayer player, int index)
	{
		throw new System.NotImplementedException();
	}

	public void SellToShop(EntityPlayer player, ItemPackageEntry itemEntry, int count)
	{
		throw new System.NotImplementedException();
	}

	public void RefreshSales()
	{
		throw new System.NotImplementedException();
	}

	public ShopEntry GetSaleEntry(int index)
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Seconds until the next free restock.
	/// </summary>
	public int GetLeftTime()
	{
		throw new System.NotImplementedException();
	}

	public void ResetLastRefreshTime()
	{
		throw new System.NotImplementedException();
	}
}
