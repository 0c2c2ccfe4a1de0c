using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// VIP tiers from Resources/vip_tiers.json: the VIP points each tier needs and the extra share of
/// credits its members get on purchases (0.25 = +25%).
/// </summary>
public class VipHandler : DefaultHandler<VipHandler>
{
	private List<object> tiers;

	private List<object> Tiers
	{
		get
		{
			if (tiers == null)
			{
				TextAsset asset = Resources.Load<TextAsset>("vip_tiers");
				tiers = (asset != null ? Json.Deserialize(asset.text) as List<object> : null) ?? new List<object>();
			}
			return tiers;
		}
	}

	private float Tier(int index, string key)
	{
		return Convert.ToSingle(((Dictionary<string, object>)Tiers[index])[key]);
	}

	/// <summary>
	/// The highest tier whose points the player has reached.
	/// </summary>
	public int GetVIPLevel()
	{
		int level = 0;
		for (int i = 1; i < Tiers.Count; i++)
		{
			if (App.Player.VipPonts >= Tier(i, "points"))
			{
				level = i;
			}
		}
		return level;
	}

	public float GetPurchasePercentByLevel()
	{
		return Tier(GetVIPLevel(), "purchase_percent");
	}

	/// <summary>
	/// The bonus above the first tier's, which every player has.
	/// </summary>
	public float GetPurchasePercentWithoutFirst()
	{
		return GetPurchasePercentByLevel() - Tier(0, "purchase_percent");
	}

	public decimal GetAdditionalAmountByAmount(decimal amount, bool withoutFirst)
	{
		return Math.Round(amount * (decimal)(withoutFirst ? GetPurchasePercentWithoutFirst() : GetPurchasePercentByLevel()));
	}
}
