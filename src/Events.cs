/// <summary>
/// Names of the analytics events.
/// </summary>
public static class Events
{
	public const string MAX_BET_HIT = "MAX_BET_HIT";
	public const string PERIODIC_CREDITS = "PERIODIC_CREDITS";
	public const string PURCHASE_CREDITS = "PURCHASE_CREDITS";
	public const string OUT_OF_CREDITS = "OUT_OF_CREDITS";
	public const string CLUB_ROLLOVER = "Club Rollover";
}
