using System.Collections.Generic;
using pririto.storage;

/// <summary>
/// Game settings: whether social features are on, a new player's credits, the player level each
/// feature opens at, and the clubs' incentive multiplier.
/// </summary>
public class GameConfig
{
	private bool social;
	private decimal startCredits;
	private JsonDictionary features;
	private float clubMultiplier;

	public GameConfig(Dictionary<string, object> section)
	{
		JsonDictionary data = new JsonDictionary(section);
		social = data.getBool("social_enabled");
		startCredits = data.getDecimal("starting_credits", 0);
		features = data.getJsonDictionary("feature_levels") ?? new JsonDictionary(null);
		clubMultiplier = (float)data.getDecimal("club_incentive_multiplier", 1);
	}

	public bool socialEnabled
	{
		get { return social; }
	}

	public decimal startingCredits
	{
		get { return startCredits; }
	}

	/// <summary>
	/// The player level a feature opens at; -1 for a feature the game does not have.
	/// </summary>
	public int FeatureLevel(string feature)
	{
		return features.getInt(feature, -1);
	}

	public float clubIncentiveMultiplier
	{
		get { return clubMultiplier; }
	}
}
