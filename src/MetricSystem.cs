using System;
using System.Globalization;

/// <summary>
/// Short forms of big numbers with metric-style suffixes: with 3 digits, 25000 gives "25K" and
/// 1234567 gives "1.23M".
/// </summary>
public class MetricSystem
{
	private static readonly string[] suffixes = { "", "K", "M", "B", "T", "Q" };

	/// <summary>
	/// Keeps digits significant digits (never cutting whole units) in steps of unit (1000), rounded to
	/// the nearest or down; trimZeros drops trailing zeros after the point ("25K", not "25.0K").
	/// </summary>
	public static string Abbreviate(decimal value, int digits, bool trimZeros, bool roundDown, int unit)
	{
		decimal scaled = Math.Abs(value);
		int power = 0;
		while (scaled >= unit && power < suffixes.Length - 1)
		{
			scaled /= unit;
			power++;
		}
		int decimals = Decimals(scaled, digits);
		scaled = roundDown ? Math.Floor(scaled * Pow10(decimals)) / Pow10(decimals) : Math.Round(scaled, decimals, MidpointRounding.AwayFromZero);
		// Rounding 999.9K up gives 1000K, which is 1M.
		if (scaled >= unit && power < suffixes.Length - 1)
		{
			scaled /= unit;
			power++;
			decimals = Decimals(scaled, digits);
		}
		string text = scaled.ToString("F" + decimals, CultureInfo.InvariantCulture);
		if (trimZeros && text.Contains("."))
		{
			text = text.TrimEnd('0').TrimEnd('.');
		}
		return (value < 0 ? "-" : "") + text + suffixes[power];
	}

	private static int Decimals(decimal scaled, int digits)
	{
		int whole = 1;
		for (decimal d = scaled; d >= 10; d /= 10)
		{
			whole++;
		}
		return Math.Max(digits - whole, 0);
	}

	private static decimal Pow10(int decimals)
	{
		decimal result = 1;
		for (int i = 0; i < decimals; i++)
		{
			result *= 10;
		}
		return result;
	}
}
