using UnityEngine;

/// <summary>
/// Debug tool that reports what the backend knows the player by; activating it logs that.
/// </summary>
public class DebugBackend : MonoBehaviour
{
	public bool activate
	{
		set
		{
			if (value)
			{
				Debug.Log("DebugBackend: player " + App.Player.id + ", device " + App.Player.uuid + ", game " + App.Configuration.appConfig.gamePathName);
			}
		}
	}
}
