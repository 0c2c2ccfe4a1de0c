/// <summary>
/// Analytics event names.
/// </summary>
public static class Events
{
	public const string CLUB_ROLLOVER = "Club Rollover";
}
