using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The player's limited time offers, kept in PlayerPrefs as their Sale.Encode() texts, oldest first.
/// </summary>
public class TimedSalesHandler : DefaultHandler<TimedSalesHandler>
{
	private const string SALES_KEY = "timed_sales";

	private List<TimedSale> LoadSales()
	{
		List<TimedSale> sales = new List<TimedSale>();
		foreach (object encoded in Json.Deserialize(PlayerPrefs.GetString(SALES_KEY, "[]")) as List<object>)
		{
			TimedSale sale = new TimedSale();
			sale.Decode(Json.Deserialize(encoded.ToString()) as Dictionary<string, object>);
			sales.Add(sale);
		}
		return sales;
	}

	/// <summary>
	/// Starts an offer of this type for LimitedTimePerksManager.TotalHours, replacing a running one
	/// of the same type, and tells the lobby (OnLTOPurchased).
	/// </summary>
	public void GrantSale(SaleType saleType, int packageIndex, float pricePoint)
	{
		TimedSale sale = new TimedSale();
		sale.saleType = saleType;
		sale.packageIndex = packageIndex;
		sale.pricePoint = Math.Max(pricePoint, Sale.MIN_PRICE_POINT);
		sale.expirationTime = DateTimeCheat.UtcNow.AddHours(LimitedTimePerksManager.TotalHours);
		List<string> encoded = new List<string>();
		foreach (TimedSale other in LoadSales())
		{
			if (other.saleType != saleType && other.Valid)
			{
				encoded.Add(other.Encode());
			}
		}
		encoded.Add(sale.Encode());
		PlayerPrefs.SetString(SALES_KEY, Json.Serialize(encoded));
		PlayerPrefs.Save();
		Debug.Log("TimedSalesHandler: granted " + sale);
		NotificationCenter.DefaultCenter.PostNotification(null, "OnLTOPurchased");
	}

	public void QAHACK_resetAllLTO()
	{
		KeepSales(sale => false);
	}

	public void QAHACK_resetVIPLTO()
	{
		KeepSales(sale => !sale.isVipPerk);
	}

	public void QAHACK_resetNORMALLTO()
	{
		KeepSales(sale => sale.isVipPerk);
	}

	private void KeepSales(Predicate<TimedSale> keep)
	{
		List<string> encoded = new List<string>();
		foreach (TimedSale sale in LoadSales())
		{
			if (keep(sale))
			{
				encoded.Add(sale.Encode());
			}
		}
		PlayerPrefs.SetString(SALES_KEY, Json.Serialize(encoded));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The oldest running offer for this mode (VIP perks in high roller mode, the others outside
	/// it), else the oldest running offer of any kind; null when none runs.
	/// </summary>
	public TimedSale GetFirstActiveLTO(bool highRollerEnabled)
	{
		TimedSale first = null;
		foreach (TimedSale sale in LoadSales())
		{
			if (!sale.Valid)
			{
				continue;
			}
			if (sale.isVipPerk == highRollerEnabled)
			{
				return sale;
			}
			if (first == null)
			{
				first = sale;
			}
		}
		return first;
	}
}
