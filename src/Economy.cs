using UnityEngine;

/// <summary>
/// Economy tuning values from the configuration, and the player level the level-based values are
/// taken at.
/// </summary>
public class Economy
{
	private static int level = 1;

	/// <summary>
	/// Chance in a thousand that a spin drops a key.
	/// </summary>
	public static int keyDropRate { get; set; } = 50;

	public static float initialCredits
	{
		get { return (float)App.Configuration.gameConfig.startingCredits; }
	}

	public static void setLevel(int playerLevel)
	{
		level = Mathf.Max(1, playerLevel);
		Debug.Log("Economy: values now at level " + level);
	}

	public static float clubIncentiveMultiplier
	{
		get { return App.Configuration.gameConfig.clubIncentiveMultiplier; }
	}
}
