using System;
using System.Collections.Generic;
using pririto.storage;

/// <summary>
/// App-level settings: which daily bonus the login gives, the game's path name and product keys.
/// </summary>
public class ApplicationConfig
{
	public enum BonusCollectType
	{
		Login,
		BonusWheel,
		Taps
	}

	private BonusCollectType collectType;
	private string pathName;
	private JsonDictionary keys;

	public ApplicationConfig(Dictionary<string, object> section)
	{
		JsonDictionary data = new JsonDictionary(section);
		collectType = (BonusCollectType)Enum.Parse(typeof(BonusCollectType), data.getString("bonus_collect_type", "Login"));
		pathName = data.getString("game_path_name", string.Empty);
		keys = data.getJsonDictionary("keys") ?? new JsonDictionary(null);
	}

	public BonusCollectType bonusCollectType
	{
		get { return collectType; }
	}

	public string gamePathName
	{
		get { return pathName; }
	}

	/// <summary>
	/// The configured value (e.g. a product id) for a key; the key itself when none is configured.
	/// </summary>
	public string Key(string key)
	{
		return keys.getString(key, key);
	}
}
