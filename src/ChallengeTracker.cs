using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The login streak. A login on the day after the streak's last counted day extends it by a day; a
/// later one starts a new streak. Days follow the game clock (DateTimeCheat) and are saved.
/// </summary>
public class ChallengeTracker : DefaultHandler<ChallengeTracker>
{
	private const string START_KEY = "login_streak_start";
	private const string NEXT_KEY = "login_streak_next";

	public DateTime loginStreakStart
	{
		get { return Read(START_KEY, DateTimeCheat.UtcNow); }
	}

	/// <summary>
	/// From this time on, a login counts as the streak's next day (until a day later).
	/// </summary>
	public DateTime loginStreakNext
	{
		get { return Read(NEXT_KEY, loginStreakStart.AddDays(1)); }
	}

	public void PlayerReturned()
	{
		DateTime now = DateTimeCheat.UtcNow;
		if (!PlayerPrefs.HasKey(START_KEY) || now >= loginStreakNext.AddDays(1))
		{
			Save(now, now.AddDays(1));
		}
		else if (now >= loginStreakNext)
		{
			Save(loginStreakStart, loginStreakNext.AddDays(1));
		}
	}

	/// <summary>
	/// Moves the streak a day into the past, so the next login counts as a new day.
	/// </summary>
	public void debugLoginDayAdvance()
	{
		Save(loginStreakStart.AddDays(-1), loginStreakNext.AddDays(-1));
	}

	private static void Save(DateTime start, DateTime next)
	{
		PlayerPrefs.SetString(START_KEY, start.ToString("o", CultureInfo.InvariantCulture));
		PlayerPrefs.SetString(NEXT_KEY, next.ToString("o", CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	private static DateTime Read(string key, DateTime fallback)
	{
		DateTime value;
		return DateTime.TryParse(PlayerPrefs.GetString(key, string.Empty), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value) ? value : fallback;
	}
}
