using System.Collections.Generic;
using pririto.storage;

/// <summary>
/// Game settings: whether social features are on, a new player's credits, the player level each
/// feature opens at, and the clubs' incentive multiplier.
/// </summary>
public class GameConfig
{
	private JsonDictionary features;

	public bool socialEnabled { get; private set; }
	public decimal startingCredits { get; private set; }
	public float clubIncentiveMultiplier { get; private set; }

	public GameConfig(Dictionary<string, object> section)
	{
		JsonDictionary data = new JsonDictionary(section);
		socialEnabled = data.getBool("social_enabled");
		startingCredits = data.getDecimal("starting_credits", 0);
		features = data.getJsonDictionary("feature_levels") ?? new JsonDictionary(null);
		clubIncentiveMultiplier = (float)data.getDecimal("club_incentive_multiplier", 1);
	}

	/// <summary>
	/// The player level a feature opens at; -1 for a feature the game does not have.
	/// </summary>
	public int FeatureLevel(string feature)
	{
		return features.getInt(feature, -1);
	}
}
