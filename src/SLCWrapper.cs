using UnityEngine;

/// <summary>
/// Loads the game's levels, logging each load.
/// </summary>
public class SLCWrapper
{
	public static void LoadLevel(string levelName)
	{
		Debug.Log("SLCWrapper: loading level " + levelName);
		Application.LoadLevel(levelName);
	}
}
