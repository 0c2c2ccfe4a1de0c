using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The club rewards waiting to be collected (yesterday's and today's milestones, MVP and club rank
/// bonuses), shown one at a time: the collect button takes the first and the club screen then shows
/// the next.
/// </summary>
public class ClubBonusPlate : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel amountLabel;
	public GameObject collectButton;

	private class Reward
	{
		public ClubRewardType type;
		public decimal amount;
		public int level;
	}

	private List<Reward> rewards = new List<Reward>();

	public int pendingRewards
	{
		get { return rewards.Count; }
	}

	void Awake()
	{
		UIEventListener.Get(collectButton).onClick += Collect;
	}

	/// <summary>
	/// level: the milestone, or the rank the MVP and club rank bonuses were earned with.
	/// </summary>
	public void AddReward(ClubRewardType type, decimal amount, int level)
	{
		Reward reward = new Reward();
		reward.type = type;
		reward.amount = amount;
		reward.level = level;
		rewards.Add(reward);
	}

	public void ClearRewards()
	{
		rewards.Clear();
	}

	public void SetInfo()
	{
		if (rewards.Count == 0)
		{
			return;
		}
		Reward reward = rewards[0];
		bool ranked = reward.type == ClubRewardType.MVP || reward.type == ClubRewardType.TOP_CLUB_RANK;
		titleLabel.text = string.Format(Localization.Localize("club_reward_" + reward.type), ranked ? Ordinal.GetOrdinalFormat(reward.level) : reward.level.ToString());
		amountLabel.text = reward.amount.ToString(Game.numberFormatInt);
	}

	void Collect(GameObject sender)
	{
		if (rewards.Count == 0)
		{
			return;
		}
		Reward reward = rewards[0];
		rewards.RemoveAt(0);
		UIClub.Instance.HandleClubBonusCollect(reward.type, reward.level);
	}
}
