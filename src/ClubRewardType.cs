/// <summary>The club rewards the club screen offers.</summary>
public enum ClubRewardType
{
	WELCOME,
	YESTERDAY_MILESTONE,
	MILESTONE,
	TOP_CLUB_RANK,
	MVP
}
