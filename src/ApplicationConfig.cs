using System;
using System.Collections.Generic;
using pririto.storage;

/// <summary>
/// App-level settings: which daily bonus the login gives, the game's path name, product keys, the
/// game server's URL and the build type.
/// </summary>
public class ApplicationConfig
{
	public enum BonusCollectType
	{
		Login,
		BonusWheel,
		Taps
	}

	private JsonDictionary keys;

	public BonusCollectType bonusCollectType { get; private set; }
	public string gamePathName { get; private set; }
	public string serverUrl { get; private set; }
	public string buildType { get; private set; }

	public ApplicationConfig(Dictionary<string, object> section)
	{
		JsonDictionary data = new JsonDictionary(section);
		bonusCollectType = (BonusCollectType)Enum.Parse(typeof(BonusCollectType), data.getString("bonus_collect_type", "Login"));
		gamePathName = data.getString("game_path_name", string.Empty);
		keys = data.getJsonDictionary("keys") ?? new JsonDictionary(null);
		serverUrl = data.getString("server_url", "http://127.0.0.1:5080");
		buildType = data.getString("build_type", "release");
	}

	/// <summary>
	/// The configured value (e.g. a product id) for a key; the key itself when none is configured.
	/// </summary>
	public string Key(string key)
	{
		return keys.getString(key, key);
	}
}
