using System;

/// <summary>
/// A machine's progressive jackpot: starts at its seed and grows with (simulated) time until it is
/// reset. A clock set back makes no negative growth.
/// </summary>
public class ProgressiveJackpot
{
	/// <summary>
	/// Growth per hour as a share of the seed.
	/// </summary>
	public static decimal growthPerHour = 0.05m;

	public decimal seed;
	DateTime startTime;

	public ProgressiveJackpot(decimal seed)
	{
		this.seed = seed;
		ResetTotal();
	}

	public decimal Total
	{
		get
		{
			double hours = Math.Max(0, (DateTimeCheat.GetSimulatedUTCDateTime() - startTime).TotalHours);
			return decimal.Round(seed + seed * growthPerHour * (decimal)hours);
		}
	}

	public void ResetTotal()
	{
		startTime = DateTimeCheat.GetSimulatedUTCDateTime();
	}
}
