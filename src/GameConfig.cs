using System.Collections.Generic;
using pririto.storage;

/// <summary>
/// Game settings: whether social features are on, and a new player's credits.
/// </summary>
public class GameConfig
{
	private bool social;
	private decimal startCredits;

	public GameConfig(Dictionary<string, object> section)
	{
		JsonDictionary data = new JsonDictionary(section);
		social = data.getBool("social_enabled");
		startCredits = data.getDecimal("starting_credits", 0);
	}

	public bool socialEnabled
	{
		get { return social; }
	}

	public decimal startingCredits
	{
		get { return startCredits; }
	}
}
