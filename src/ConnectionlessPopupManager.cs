using UnityEngine;

/// <summary>
/// Shows and hides the connectionless popups by window id (see ConnectionlessPopupSingleton).
/// </summary>
public class ConnectionlessPopupManager
{
	public const int E_ClubsDailyReport = 3;

	public static void EnableWindow<T>(int windowId, bool enable) where T : MonoBehaviour
	{
		T window = ConnectionlessPopupSingleton<T>.Instance;
		if (window == null)
		{
			return;
		}
		NGUITools.SetActive(window.gameObject, enable);
		Debug.Log("ConnectionlessPopupManager: window " + windowId + " (" + typeof(T).Name + ")" + (enable ? " shown" : " hidden"));
	}

	public static T GetWindow<T>() where T : MonoBehaviour
	{
		return ConnectionlessPopupSingleton<T>.Instance;
	}
}
