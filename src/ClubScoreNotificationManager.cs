using System.Collections;
using UnityEngine;

/// <summary>
/// The "+N club points" banner: each contribution is posted as OnClubContribution for the banner
/// to show.
/// </summary>
public class ClubScoreNotificationManager
{
	public const string OnClubContribution = "OnClubContribution";

	public static void ClubContribution(int points, ContributionCondition condition)
	{
		Debug.Log("Club points +" + points + " (" + condition + ")");
		NotificationCenter.DefaultCenter.PostNotification(null, OnClubContribution, new Hashtable { { "points", points }, { "condition", condition } });
	}
}
