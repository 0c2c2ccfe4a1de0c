using UnityEngine;

/// <summary>
/// Debug actions on the whole game.
/// </summary>
public class DebugGame
{
	/// <summary>
	/// Wipes everything saved, so the next start is a new player; the running player stays as it
	/// is until the app quits.
	/// </summary>
	public static void ResetPlayer()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		Debug.Log("DebugGame: saved data wiped, player " + App.Player.id + " is new on the next start");
	}
}
