using System;
using UnityEngine;

/// <summary>
/// The player's club's way to its next milestone: the points still needed and the milestone's
/// reward.
/// </summary>
public class MilestonePlate : MonoBehaviour
{
	public UILabel pointsLabel;
	public UILabel rewardLabel;

	void OnEnable()
	{
		if (ClubManager.userClubInfo == null)
		{
			return;
		}
		ClubManager clubs = MonoSingletonSelfGenerating<ClubManager>.Instance;
		decimal score = ClubManager.userClubInfo.score;
		int milestone = clubs.getMilestoneFromClubsScore(score);
		decimal missing = Math.Max(clubs.nextThreshold(score) - score, 0);
		pointsLabel.text = string.Format(Localization.Localize("club_points_to_milestone"), missing.ToString(Game.numberFormatInt), milestone);
		rewardLabel.text = clubs.getRewardForMilestone(milestone).ToString(Game.numberFormatInt);
	}
}
