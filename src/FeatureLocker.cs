/// <summary>
/// Which features the game has and whether they are open: a feature opens at the player level the
/// configuration gives it (game.feature_levels); a debug build opens every feature the game has.
/// Some depend on having paid.
/// </summary>
public class FeatureLocker
{
	public const string FEATURE_CLUBS = "clubs";

	public static bool FeatureExists(string feature)
	{
		return App.Configuration.gameConfig.FeatureLevel(feature) >= 0;
	}

	public static bool IsFeatureUnlocked(string feature, string buildType)
	{
		if (!FeatureExists(feature))
		{
			return false;
		}
		return buildType == "debug" || App.Player.level >= App.Configuration.gameConfig.FeatureLevel(feature);
	}

	public static bool PlayerIsPurchaser
	{
		get { return App.Player.TotalPurchase > 0f; }
	}
}
