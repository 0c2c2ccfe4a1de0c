/// <summary>
/// Economy tuning values from the configuration.
/// </summary>
public class Economy
{
	public static float clubIncentiveMultiplier
	{
		get { return App.Configuration.gameConfig.clubIncentiveMultiplier; }
	}
}
