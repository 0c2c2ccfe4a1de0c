using UnityEngine;

/// <summary>
/// Popup that works without a server connection: Instance is the popup in the scene, or a copy of
/// its prefab Resources/ConnectionlessPopups/{type name}; null (with an error) when there is neither.
/// </summary>
public class ConnectionlessPopupSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Object.FindObjectOfType<T>();
			}
			if (instance == null)
			{
				GameObject prefab = Resources.Load<GameObject>("ConnectionlessPopups/" + typeof(T).Name);
				if (prefab == null)
				{
					Debug.LogError("ConnectionlessPopupSingleton: no prefab for " + typeof(T).Name);
					return null;
				}
				GameObject go = (GameObject)Object.Instantiate(prefab);
				go.name = typeof(T).Name;
				instance = go.GetComponent<T>();
			}
			return instance;
		}
	}
}
