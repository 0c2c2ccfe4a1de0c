/// <summary>
/// The clubs daily report popup: how the player's club did on the club day that just ended.
/// </summary>
public class UIClubsDailyReport : ConnectionlessPopupSingleton<UIClubsDailyReport>
{
	public UILabel clubNameLabel;
	public UILabel scoreLabel;
	public UILabel rankLabel;
	public UILabel contributionLabel;

	private void OnEnable()
	{
		ClubInfo club = ClubManager.userClubInfo;
		if (club == null)
		{
			return;
		}
		SetText(clubNameLabel, club.name);
		SetText(scoreLabel, club.prevScore.ToString("N0"));
		SetText(rankLabel, MonoSingletonSelfGenerating<ClubManager>.Instance.clubPrevLeaderboardRank.ToString());
		SetText(contributionLabel, (club.userMemberInfo == null ? 0 : club.userMemberInfo.prevContribution).ToString("N0"));
	}

	private static void SetText(UILabel label, string text)
	{
		if (label != null)
		{
			label.text = text;
		}
	}
}
