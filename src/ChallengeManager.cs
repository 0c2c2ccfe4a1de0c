using System.Collections.Generic;
using pririto.storage;
using UnityEngine;

/// <summary>
/// The club's daily challenge against another club. Points earned are queued and go to the server
/// with the next club sync; the sync's challenge_data gives today's scores and yesterday's result.
/// A result's reward is offered to members who contributed to it, until it is marked collected
/// (saved per club day in PlayerPrefs).
/// </summary>
public class ChallengeManager : MonoSingletonSelfGenerating<ChallengeManager>
{
	public const string KEY_REWARD_COLLECTED_DAY = "club_challenge_reward_collected_day";

	private int pendingContribution;
	private int sentContribution;
	private ClubChallenge currentChallenge;
	private ChallengerResult previousResult;

	public int cachedPreviousContribution { get; private set; }

	public static void Contribute(ClubChallengeType type, int amount, bool syncNow)
	{
		if (amount <= 0)
		{
			return;
		}
		MonoSingletonSelfGenerating<ChallengeManager>.Instance.pendingContribution += amount;
		if (syncNow)
		{
			MonoSingletonSelfGenerating<ClubManager>.Instance.sync(true);
		}
	}

	public void AddChallengeContribution(ref Dictionary<string, object> data)
	{
		sentContribution = pendingContribution;
		if (sentContribution > 0)
		{
			data["challenge_contribution"] = sentContribution;
		}
	}

	public void UpdateData(Dictionary<string, object> data, bool rolledOver, bool newMember)
	{
		pendingContribution -= sentContribution;
		sentContribution = 0;
		JsonDictionary challenge = new JsonDictionary(data);
		currentChallenge = new ClubChallenge(challenge.getDecimal("club_score", 0), challenge.getDecimal("oppo_club_score", 0));
		cachedPreviousContribution = challenge.getInt("previous_contribution", 0);
		string result = challenge.getString("previous_result", string.Empty);
		previousResult = result.Length == 0 ? null : new ChallengerResult(challenge.getString("previous_day", string.Empty), result == "won",
			challenge.getDecimal("previous_club_score", 0), challenge.getDecimal("previous_oppo_club_score", 0));
		if (rolledOver && previousResult != null)
		{
			Debug.Log("Club challenge of " + previousResult.day + ": " + result);
		}
		// A new member has no part in the challenges before joining.
		if (newMember)
		{
			SaveChallengeRewardCollected();
		}
	}

	public ClubChallenge GetCurrentChallenge()
	{
		return currentChallenge;
	}

	public ChallengerResult getChallengeResult()
	{
		return previousResult;
	}

	public bool getChallengerRewardCollected()
	{
		return previousResult == null || cachedPreviousContribution <= 0 || PlayerPrefs.GetString(KEY_REWARD_COLLECTED_DAY, string.Empty) == previousResult.day;
	}

	public void SaveChallengeRewardCollected()
	{
		if (previousResult == null)
		{
			return;
		}
		PlayerPrefs.SetString(KEY_REWARD_COLLECTED_DAY, previousResult.day);
		PlayerPrefs.Save();
	}
}
