using UnityEngine;

/// <summary>
/// Debug tool that reports what the backend knows the player by; activating it logs that.
/// </summary>
public class DebugBackend : MonoBehaviour
{
	private bool active;

	public bool activate
	{
		get { return active; }
		set
		{
			active = value;
			if (active)
			{
				Debug.Log("DebugBackend: player " + App.Player.id + ", device " + App.Player.uuid + ", game " + App.Configuration.appConfig.gamePathName);
			}
		}
	}
}
