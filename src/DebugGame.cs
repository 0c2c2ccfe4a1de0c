using UnityEngine;

/// <summary>
/// Debug actions on the whole game.
/// </summary>
public class DebugGame
{
	/// <summary>
	/// Wipes everything saved, so the player starts over as a new player.
	/// </summary>
	public static void ResetPlayer()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		App.ForgetPlayer();
		Debug.Log("DebugGame: player reset, new player " + App.Player.id);
	}
}
