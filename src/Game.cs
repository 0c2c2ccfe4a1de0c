using UnityEngine;

/// <summary>
/// The running game: which machine is being played, how numbers are shown, and the credit pack
/// prizes are measured in.
/// </summary>
public class Game
{
	public enum GameScenes
	{
		NONE,
		LOBBY,
		game
	}

	/// <summary>
	/// The double-up mini game (not in this build): cheat is the debug panel's always-win switch.
	/// </summary>
	public static class DubZilch
	{
		public static bool cheat { get; set; }
	}

	/// <summary>
	/// The lobby is the main menu scene (named "..._MainMenu"), the game is LevelManager's machine
	/// scene; NONE for other scenes.
	/// </summary>
	public static GameScenes currentScene
	{
		get
		{
			string scene = Application.loadedLevelName;
			if (scene.ToLower().Contains("mainmenu"))
			{
				return GameScenes.LOBBY;
			}
			return scene == MonoSingletonSelfGenerating<LevelManager>.Instance.machineSceneName ? GameScenes.game : GameScenes.NONE;
		}
	}

	public const string numberFormatInt = "#,0";

	public static string levelName
	{
		get { return LevelManager.CurrentLevel != null ? LevelManager.CurrentLevel.levelName : string.Empty; }
	}

	/// <summary>
	/// Credits of the $1.99 store package, the unit the vault's prizes are measured in.
	/// </summary>
	public static decimal base199CreditPackSize
	{
		get
		{
			foreach (PurchaseModel pack in PackagesManager.GetStorePackages())
			{
				if (pack.SalePrice == 1.99m)
				{
					return pack.Credits;
				}
			}
			Debug.LogError("Game: no $1.99 package in the store");
			return 0;
		}
	}
}
