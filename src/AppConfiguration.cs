using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The app's settings, read once from Resources/app_configuration.json.
/// </summary>
public class AppConfiguration
{
	private ApplicationConfig app;
	private GameConfig game;
	private StoreConfig store;

	public AppConfiguration(Dictionary<string, object> data)
	{
		app = new ApplicationConfig(Section(data, "app"));
		game = new GameConfig(Section(data, "game"));
		store = new StoreConfig(Section(data, "store"));
	}

	private static Dictionary<string, object> Section(Dictionary<string, object> data, string name)
	{
		object section = null;
		if (data != null)
		{
			data.TryGetValue(name, out section);
		}
		return section as Dictionary<string, object> ?? new Dictionary<string, object>();
	}

	public ApplicationConfig appConfig
	{
		get { return app; }
	}

	public GameConfig gameConfig
	{
		get { return game; }
	}

	public StoreConfig storeConfig
	{
		get { return store; }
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
