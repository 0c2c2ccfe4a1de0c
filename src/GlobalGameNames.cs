using System;

/// <summary>
/// The games built from this code base; currentGame is named by the app configuration's
/// game_path_name.
/// </summary>
public class GlobalGameNames
{
	public enum GameNames
	{
		slots,
		tET,
		thor,
		aztec,
		bazaar,
		jeeves,
		hunter,
	}

	public static GameNames currentGame
	{
		get
		{
			GameNames game;
			return Enum.TryParse(App.Configuration.appConfig.gamePathName, true, out game) ? game : GameNames.slots;
		}
	}
}
