// Stands in for SlotsRNGGod, the reel engine's luck booster (first-session, returning-user, lucky-day,
// engagement and long-session boosts). It boosts no spins here: it keeps the state the debug panel
// reads and its cheats set, and logs what was asked.
using System;
using UnityEngine;

public class SlotsRNGGod
{
	const string LUCKY_ROLL_KEY = "lucky_day_last_roll";
	const string LUCKY_CHANCE_KEY = "lucky_day_chance";
	const string APP_VERSION_KEY = "last_app_version";
	static DateTime longSessionEnd = DateTime.MinValue;

	public static int boostedSpins { get; private set; }
	public static int earlySessionSpins { get; private set; }
	public static int engagementRating { get; private set; }
	public static bool engagementWheelJackpot { get; set; }
	public static int extraFTUXSpins { get; private set; }
	public static int fifthBoostedSpins { get; set; }
	public static int incentiveDay { get; private set; }
	public static bool isInFTUX { get; private set; }
	public static bool isInFTUXDropoff { get; private set; }
	public static bool isLuckyDay { get; private set; }
	public static string lastAppVersion { get; private set; } = "";
	public static bool longSessionEnable { get; private set; }
	public static int luckySpins { get; private set; }
	public static bool returningUserBonusWheelBoost { get; private set; }

	public static void setReturningUser(TimeSpan away)
	{
		returningUserBonusWheelBoost = away.TotalDays >= 7;
		Log("returning after " + away.TotalDays.ToString("0") + " days");
	}

	public static void setPlayerSession()
	{
		earlySessionSpins = 10;
		Log("early session");
	}

	public static void debugAddDayForEngagement()
	{
		incentiveDay++;
		engagementRating += 2;
		Log("engagement day " + incentiveDay);
	}

	// One roll a day at 1 in lucky_day_chance.
	public static void debugTryNextLuckyDay()
	{
		PlayerPrefs.SetString(LUCKY_ROLL_KEY, DateTime.UtcNow.ToString());
		SetLuckyDay(UnityEngine.Random.Range(0, PlayerPrefs.GetInt(LUCKY_CHANCE_KEY, 16)) == 0);
	}

	public static void debugMakeLuckyDay()
	{
		SetLuckyDay(true);
	}

	public static void debugSetNewAppVersion()
	{
		lastAppVersion = PlayerPrefs.GetString(APP_VERSION_KEY, string.Empty);
		PlayerPrefs.SetString(APP_VERSION_KEY, lastAppVersion + "+1");
		Log("app version now " + PlayerPrefs.GetString(APP_VERSION_KEY));
	}

	public static void debugLongSessEnable()
	{
		longSessionEnable = !longSessionEnable;
		Log("long session " + (longSessionEnable ? "on" : "off"));
	}

	public static void debugLongSessShortTimer()
	{
		longSessionEnd = DateTime.UtcNow.AddMinutes(1);
		Log("long session ends in a minute");
	}

	public static string longSessionTimerStr()
	{
		TimeSpan left = longSessionEnd - DateTime.UtcNow;
		return left > TimeSpan.Zero ? left.ToString(@"mm\:ss") : "-";
	}

	static void SetLuckyDay(bool lucky)
	{
		isLuckyDay = lucky;
		luckySpins = lucky ? 20 : 0;
		Log(lucky ? "lucky day" : "not a lucky day");
	}

	static void Log(string what)
	{
		Debug.Log("SlotsRNGGod: " + what);
	}
}
