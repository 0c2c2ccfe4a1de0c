using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The player's VIP level from their VIP points and the tier table, and the extra share of credits
/// each level gets on purchases (0.25 = +25%). VipPointsRewarded: the VIP points gifted between the
/// local player and each followed member, as the server last reported them (members with none are
/// left out); a gift counts as unread until the profile screen has shown it (the points last seen
/// are saved per member under VIP_GIFT_SEEN_{member}).
/// </summary>
public class VipHandler : DefaultHandler<VipHandler>
{
	/// <summary>
	/// VIP points needed to reach each level; index 0 is level 1.
	/// </summary>
	public static int[] requiredPoints = { 0, 500, 2500, 10000, 40000, 150000, 500000 };

	/// <summary>
	/// Purchase bonus of each level; index 0 is level 1, which every player has.
	/// </summary>
	public static float[] purchasePercent = { 0.1f, 0.25f, 0.4f, 0.5f, 0.75f, 1f, 1.5f };

	private const string KEY_GIFT_SEEN = "VIP_GIFT_SEEN_";

	private Dictionary<string, int> vipPointsRewarded = new Dictionary<string, int>();

	public Dictionary<string, int> VipPointsRewarded
	{
		get { return vipPointsRewarded; }
	}

	public int GetVIPLevel()
	{
		return GetVIPLevel(-1, 2);
	}

	/// <summary>
	/// The level the points reach (the player's points when negative). Version is the tier
	/// table's version: 2, the current VIP program, whose table this is.
	/// </summary>
	public int GetVIPLevel(int points, int version)
	{
		if (points < 0)
		{
			points = App.Player.VipPonts;
		}
		int level = 1;
		while (level < requiredPoints.Length && points >= requiredPoints[level])
		{
			level++;
		}
		return level;
	}

	public int GetMaxVIPLevel(int version)
	{
		return requiredPoints.Length;
	}

	/// <summary>
	/// Points needed to reach level index + 1.
	/// </summary>
	public int GetRequiredPointsByIndex(int index, int version)
	{
		return requiredPoints[Mathf.Clamp(index, 0, requiredPoints.Length - 1)];
	}

	/// <summary>
	/// The points between the start of the level the points reach and the start of the next; 0 at
	/// the top level.
	/// </summary>
	public int GetTotalPointsToEarnThisLevel(int points, int version)
	{
		int level = GetVIPLevel(points, version);
		return level < requiredPoints.Length ? requiredPoints[level] - requiredPoints[level - 1] : 0;
	}

	public float GetPurchasePercentByLevel()
	{
		return purchasePercent[GetVIPLevel() - 1];
	}

	/// <summary>
	/// The bonus above level 1's.
	/// </summary>
	public float GetPurchasePercentWithoutFirst()
	{
		return GetPurchasePercentByLevel() - purchasePercent[0];
	}

	public decimal GetAdditionalAmountByAmount(decimal amount, bool withoutFirst)
	{
		return Math.Round(amount * (decimal)(withoutFirst ? GetPurchasePercentWithoutFirst() : GetPurchasePercentByLevel()));
	}

	public void SetVipPointsRewarded(string memberId, int points)
	{
		if (points > 0)
		{
			vipPointsRewarded[memberId] = points;
		}
		else
		{
			vipPointsRewarded.Remove(memberId);
		}
	}

	public int GetVipPointsRewarded(string memberId)
	{
		int points;
		return vipPointsRewarded.TryGetValue(memberId, out points) ? points : 0;
	}

	public int UnreadVipGiftHistoryCount
	{
		get
		{
			int unread = 0;
			foreach (KeyValuePair<string, int> gift in vipPointsRewarded)
			{
				if (gift.Value > PlayerPrefs.GetInt(KEY_GIFT_SEEN + gift.Key, 0))
				{
					unread++;
				}
			}
			return unread;
		}
	}

	public void MarkVipGiftHistoryRead()
	{
		foreach (KeyValuePair<string, int> gift in vipPointsRewarded)
		{
			PlayerPrefs.SetInt(KEY_GIFT_SEEN + gift.Key, gift.Value);
		}
		PlayerPrefs.Save();
	}
}
