using System;

/// <summary>
/// Who gets which sale, and the store package a sale is sold as.
/// </summary>
public class SalesHandler
{
	/// <summary>
	/// A player who has never paid for anything.
	/// </summary>
	public static bool NonBuyer
	{
		get { return App.Player.TotalPurchase <= 0f; }
	}

	/// <summary>
	/// The store package priced nearest to the sale's price point, giving the sale's credits (the
	/// package's own when the sale names none); null when the store has no packages.
	/// </summary>
	public static PurchaseModel GetNearestSalePackage(Sale sale)
	{
		decimal price = (decimal)sale.pricePoint;
		PurchaseModel nearest = null;
		foreach (PurchaseModel pack in PackagesManager.GetStorePackages())
		{
			if (nearest == null || Math.Abs(pack.SalePrice - price) < Math.Abs(nearest.SalePrice - price))
			{
				nearest = pack;
			}
		}
		if (nearest == null || sale.amount <= 0)
		{
			return nearest;
		}
		return new PurchaseModel(nearest.Id, sale.amount, nearest.SalePrice);
	}
}
