using UnityEngine;

/// <summary>
/// Economy tuning values from the configuration. None depends on the player level here, so
/// setLevel (the debug panel's) only logs the level asked for.
/// </summary>
public class Economy
{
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
		Debug.Log("Economy: values now at level " + Mathf.Max(1, playerLevel));
	}

	public static float clubIncentiveMultiplier
	{
		get { return App.Configuration.gameConfig.clubIncentiveMultiplier; }
	}
}
