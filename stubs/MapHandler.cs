// Stands in for the level map; Instance is the map in the scene (null when there is none). No map is
// drawn: when a cheat changes the player's level it logs the level the map moves to.
using UnityEngine;

public class MapHandler : MonoBehaviour
{
	public static MapHandler Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void HandleHackedLevelUp()
	{
		Debug.Log("MapHandler: map moved to level " + App.Player.level);
	}
}
