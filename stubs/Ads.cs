// Stands in for the ad plug-ins' wrapper (AdsWrapper: which networks may show ads, the QA overrides)
// and the ad side's non-buyer score. No ads are shown; the switches and the score are kept and logged.
using UnityEngine;

public class AdsWrapper
{
	static bool adsHacked;
	static bool videoAdsHacked;
	static bool chartboostForced;
	static bool applovinForced;

	public static bool AdsHacked() { return adsHacked; }
	public static bool VideoAdsHacked() { return videoAdsHacked; }
	public static bool ChartboostForced() { return chartboostForced; }
	public static bool ApplovinForced() { return applovinForced; }

	public static void ForceAdsToShow() { adsHacked = Log("ads forced to show", true); }
	public static void RestoreAdsLogic() { adsHacked = Log("ads logic restored", false); }
	public static void ForceVideoAdsToShow() { videoAdsHacked = Log("video ads forced to show", true); }
	public static void RestoreVideoAdsLogic() { videoAdsHacked = Log("video ads logic restored", false); }
	public static void RestoreChartboostLogic() { chartboostForced = Log("Chartboost logic restored", false); }
	public static void RestoreApplovinLogic() { applovinForced = Log("Applovin logic restored", false); }

	public static void ForceChartboostOnly()
	{
		chartboostForced = Log("Chartboost only", true);
		applovinForced = false;
	}

	public static void ForceApplovinOnly()
	{
		applovinForced = Log("Applovin only", true);
		chartboostForced = false;
	}

	static bool Log(string what, bool value)
	{
		Debug.Log("AdsWrapper: " + what);
		return value;
	}
}

// The score that decides when a player counts as a non-buyer for ads; saved, and only written while
// HackEnabled (the QA cheat) is raised.
public class AdsNonBuyerScore
{
	const string KEY = "ads_non_buyer_score";
	static AdsNonBuyerScore instance;

	public static AdsNonBuyerScore Instance
	{
		get { return instance ?? (instance = new AdsNonBuyerScore()); }
	}

	public bool HackEnabled { get; set; }

	public int Score
	{
		get { return PlayerPrefs.GetInt(KEY, 0); }
		set
		{
			if (!HackEnabled)
			{
				Debug.LogWarning("AdsNonBuyerScore: score is only set through the QA hack");
				return;
			}
			PlayerPrefs.SetInt(KEY, value);
		}
	}

	public void LogScore()
	{
		Debug.Log("AdsNonBuyerScore: " + Score);
	}
}
