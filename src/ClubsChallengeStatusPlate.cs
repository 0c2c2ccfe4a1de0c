using UnityEngine;

/// <summary>
/// How the club's last challenge ended, for a member who took part: won or lost, the scores and the
/// reward (winReward for a win, nothing for a loss); the collect button closes it either way.
/// </summary>
public class ClubsChallengeStatusPlate : MonoBehaviour
{
	public UILabel resultLabel;
	public UILabel scoreLabel;
	public UILabel rewardLabel;
	public GameObject collectButton;
	public decimal winReward = 2500;

	void Awake()
	{
		UIEventListener.Get(collectButton).onClick += Collect;
	}

	void OnEnable()
	{
		ChallengerResult result = MonoSingletonSelfGenerating<ChallengeManager>.Instance.getChallengeResult();
		if (result == null)
		{
			return;
		}
		resultLabel.text = Localization.Localize(result.won ? "club_challenge_won" : "club_challenge_lost");
		scoreLabel.text = result.clubScore.ToString(Game.numberFormatInt) + " - " + result.oppoClubScore.ToString(Game.numberFormatInt);
		rewardLabel.text = (result.won ? winReward : 0).ToString(Game.numberFormatInt);
	}

	void Collect(GameObject sender)
	{
		ChallengerResult result = MonoSingletonSelfGenerating<ChallengeManager>.Instance.getChallengeResult();
		bool won = result != null && result.won;
		UIClub.Instance.HandleChallengerResultDone(won, won ? winReward : 0);
	}
}
