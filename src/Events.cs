/// <summary>
/// Names of the tracked events.
/// </summary>
public static class Events
{
	public const string PERIODIC_CREDITS = "PERIODIC_CREDITS";
	public const string PURCHASE_CREDITS = "PURCHASE_CREDITS";
	public const string OUT_OF_CREDITS = "OUT_OF_CREDITS";
}
