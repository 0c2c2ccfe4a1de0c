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

	private BonusCollectType collectType;
	private string pathName;
	private JsonDictionary keys;
	private string server;
	private string build;

	public ApplicationConfig(Dictionary<string, object> section)
	{
		JsonDictionary data = new JsonDictionary(section);
		collectType = (BonusCollectType)Enum.Parse(typeof(BonusCollectType), data.getString("bonus_collect_type", "Login"));
		pathName = data.getString("game_path_name", string.Empty);
		keys = data.getJsonDictionary("keys") ?? new JsonDictionary(null);
		server = data.getString("server_url", "http://127.0.0.1:5080");
		build = data.getString("build_type", "release");
	}

	public BonusCollectType bonusCollectType
	{
		get { return collectType; }
	}

	public string gamePathName
	{
		get { return pathName; }
	}

	public string serverUrl
	{
		get { return server; }
	}

	public string buildType
	{
		get { return build; }
	}

	/// <summary>
	/// The configured value (e.g. a product id) for a key; the key itself when none is configured.
	/// </summary>
	public string Key(string key)
	{
		return keys.getString(key, key);
	}
}
