/*
 * Reads the app settings from the Resources text asset "app_configuration" through MiniJSON and
 * splits them into the "app", "game" and "store" sections, each handed to its own config class. A
 * missing asset, or JSON whose top level is not an object, leaves the data null, and each config
 * is then built from an empty section.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The app's settings, read once from Resources/app_configuration.json.
/// </summary>
public class AppConfiguration
{
	public ApplicationConfig appConfig { get; private set; }
	public GameConfig gameConfig { get; private set; }
	public StoreConfig storeConfig { get; private set; }

	public AppConfiguration(Dictionary<string, object> data)
	{
		appConfig = new ApplicationConfig(Section(data, "app"));
		gameConfig = new GameConfig(Section(data, "game"));
		storeConfig = new StoreConfig(Section(data, "store"));
	}

	private static Dictionary<string, object> Section(Dictionary<string, object> data, string name)
	{
		object section = null;
		if (data != null)
		{
			data.TryGetValue(name, out section);
		}
		// A section that is absent or is not a JSON object becomes an empty dictionary, so each
		// config constructor always gets a non-null section.
		return section as Dictionary<string, object> ?? new Dictionary<string, object>();
	}

	public static AppConfiguration Load()
	{
		TextAsset asset = Resources.Load<TextAsset>("app_configuration");
		if (asset == null)
		{
			Debug.LogError("AppConfiguration: Resources/app_configuration.json not found, using defaults");
			return new AppConfiguration(null);
		}
		return new AppConfiguration(Json.Deserialize(asset.text) as Dictionary<string, object>);
	}
}
