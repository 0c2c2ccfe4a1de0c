using UnityEngine;

/// <summary>
/// Opens and closes the popups that need no server connection, by type.
/// </summary>
public class ConnectionlessPopupManager
{
	public static void EnableWindow<T>(int windowId, bool enable) where T : MonoBehaviour
	{
		T window = ConnectionlessPopupSingleton<T>.Instance;
		if (window == null)
		{
			return;
		}
		Debug.Log("ConnectionlessPopupManager: " + (enable ? "enabling " : "disabling ") + typeof(T).Name + " (" + windowId + ")");
		NGUITools.SetActive(window.gameObject, enable);
	}
}
