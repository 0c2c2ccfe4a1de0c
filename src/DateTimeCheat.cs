using System;
using UnityEngine;

/// <summary>
/// Debug date shift: every game clock read goes through here and is moved by a whole number of
/// simulated days, kept in PlayerPrefs so a restart keeps the shifted date.
/// </summary>
public class DateTimeCheat : MonoBehaviour
{
	public const string DAYS_KEY = "date_time_cheat_days";

	private static int Days
	{
		get { return PlayerPrefs.GetInt(DAYS_KEY, 0); }
	}

	public static DateTime Now
	{
		get { return DateTime.Now.AddDays(Days); }
	}

	public static DateTime UtcNow
	{
		get { return DateTime.UtcNow.AddDays(Days); }
	}

	public static DateTime GetSimulatedUTCDateTime()
	{
		return UtcNow;
	}

	/// <summary>
	/// The simulated local date, with the shift when there is one: "2024-05-01 (+3 days)".
	/// </summary>
	public static string GetSimulatedDate()
	{
		string date = Now.ToString("yyyy-MM-dd ddd");
		int days = Days;
		return days == 0 ? date : date + " (" + (days > 0 ? "+" : "") + days + " days)";
	}

	/// <summary>
	/// Shifts the simulated date. With notify the change is posted as "OnSimulatedDateChanged";
	/// without it the date moves quietly, as if the app had been minimized meanwhile.
	/// </summary>
	public void AddDays(int days, bool notify)
	{
		SetDays(Days + days, notify);
	}

	public void ResetDays(GameObject sender)
	{
		SetDays(0, true);
	}

	private void SetDays(int days, bool notify)
	{
		PlayerPrefs.SetInt(DAYS_KEY, days);
		PlayerPrefs.Save();
		Debug.Log("DateTimeCheat: simulated date " + GetSimulatedDate());
		if (notify)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "OnSimulatedDateChanged");
		}
	}
}
