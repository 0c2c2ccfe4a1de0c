/// <summary>
/// Entry point to app-wide state: the configuration and the player, each loaded on first use.
/// </summary>
public class App
{
	private static AppConfiguration configuration;
	private static Player player;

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

	/// <summary>
	/// Drops the loaded player; the next use loads it again from PlayerPrefs.
	/// </summary>
	public static void ForgetPlayer()
	{
		player = null;
	}
}
