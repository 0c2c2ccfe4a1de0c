using System;

/// <summary>
/// A limited time offer (LTO): a sale that runs for a few hours from when it is granted.
/// </summary>
public class TimedSale : Sale
{
	/// <summary>
	/// The high roller perks are the VIP perks.
	/// </summary>
	public bool isVipPerk
	{
		get { return saleType >= SaleType.non_spender_high_roller_perk4_sale_1 && saleType <= SaleType.non_spender_high_roller_perk4_sale_3; }
	}

	public TimeSpan GetRemainingActiveTime()
	{
		return RemainingTime > TimeSpan.Zero ? RemainingTime : TimeSpan.Zero;
	}
}
