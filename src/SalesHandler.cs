using System;
using UnityEngine;

/// <summary>
/// Who gets which sale, and the store package a sale is sold as.
/// </summary>
public class SalesHandler
{
	/// <summary>
	/// The day-to-day sales, in the order a hacked progression shows them.
	/// </summary>
	public static readonly SaleType[] progression = { SaleType.non_purchasers_reminder, SaleType.day_one_weekend_vip_sale, SaleType.non_spenders_first_day, SaleType.day_one_food_weekend_vip_sale, SaleType.guru_sale_unlocked_with_vip_sale };

	public readonly SeasonalSaleHandler seasonalHandler = new SeasonalSaleHandler();

	/// <summary>
	/// The sale on offer, worked out by Reset.
	/// </summary>
	public Sale currentSale;

	// QA cheats: a progression stepping through every sale from hackedSale on each Reset, and sales
	// that last a minute.
	public bool hackedProgression { get; set; }
	public int hackedSale { get; set; }
	public bool hackedTime { get; set; }

	/// <summary>
	/// Whether this game offers the sale: the store configuration lists it.
	/// </summary>
	public static bool GameAllowsSale(SaleType saleType)
	{
		return App.Configuration.storeConfig.allowedSales.Contains(saleType.ToString());
	}

	/// <summary>
	/// Works out the sale on offer again: the next of the hacked progression, or else the
	/// progression's sale for the game clock's day. It lasts until the day ends (a minute with
	/// hackedTime).
	/// </summary>
	public void Reset()
	{
		int index = hackedProgression ? hackedSale++ : (int)(DateTimeCheat.UtcNow.Date - new DateTime(2000, 1, 1)).TotalDays;
		currentSale = new Sale();
		currentSale.saleType = progression[index % progression.Length];
		currentSale.pricePoint = Sale.MIN_PRICE_POINT;
		currentSale.expirationTime = hackedTime ? DateTimeCheat.UtcNow.AddMinutes(1) : DateTimeCheat.UtcNow.Date.AddDays(1);
		Debug.Log("SalesHandler: on offer " + currentSale.saleType + " until " + currentSale.expirationTime);
	}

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
