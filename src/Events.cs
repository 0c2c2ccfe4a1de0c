/// <summary>
/// Names of the analytics events.
/// </summary>
public static class Events
{
	public const string MAX_BET_HIT = "MAX_BET_HIT";
	public const string CLUB_ROLLOVER = "Club Rollover";
}
