/// <summary>
/// Window ids of the social and bonus popups that ConnectionlessPopupManager opens.
/// </summary>
public static class SocialBonusType
{
	public const int NoAdsPopup = 0;
	public const int WinPopupVisitDailyGoals = 1;
	public const int DailyReport = 2;
}
