using System;
using UnityEngine;

/// <summary>
/// The periodic credits bonus: collectable once its saved next-collect time has come (or when none
/// is saved yet).
/// </summary>
public class BonusCollect
{
	public const string NEXT_COLLECT_KEY = "bonus_collect_next";

	public static bool CanCollect()
	{
		string next = PlayerPrefs.GetString(NEXT_COLLECT_KEY, string.Empty);
		return next.Length == 0 || DateTimeCheat.UtcNow >= DateTime.Parse(next);
	}
}
