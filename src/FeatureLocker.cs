/// <summary>
/// Which features the player has: some depend on having paid.
/// </summary>
public class FeatureLocker
{
	public static bool PlayerIsPurchaser
	{
		get { return App.Player.TotalPurchase > 0f; }
	}
}
