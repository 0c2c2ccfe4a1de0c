using pririto.net;

/// <summary>
/// Entry point to app-wide state: the configuration, the player, the server client and the
/// tracker, each made on first use.
/// </summary>
public class App
{
	private static AppConfiguration configuration;
	private static Player player;
	private static JsonApiRequester apiRequester;
	private static Tracker tracker;

	public static AppConfiguration Configuration
	{
		get
		{
			if (configuration == null)
			{
				configuration = AppConfiguration.Load();
			}
			return configuration;
		}
	}

	public static Player Player
	{
		get
		{
			if (player == null)
			{
				player = new Player();
				player.LoadState();
			}
			return player;
		}
	}

	public static JsonApiRequester ApiRequester
	{
		get
		{
			if (apiRequester == null)
			{
				apiRequester = new JsonApiRequester();
			}
			return apiRequester;
		}
	}

	/// <summary>
	/// The tracker the game reports to; it hands each event to the analytics back-end and to
	/// CurrencyTracker, on the configured economy.
	/// </summary>
	public static Tracker Tracker
	{
		get
		{
			if (tracker == null)
			{
				tracker = new Tracker();
				tracker.AddTracker(new AnalyticsBackend());
				CurrencyTracker currency = new CurrencyTracker();
				currency.initEconomyVersion(Configuration.storeConfig.economyVersion);
				tracker.AddTracker(currency);
			}
			return tracker;
		}
	}
}
