using UnityEngine;

/// <summary>
/// Scene singleton: Instance is the one component of type T in the loaded scene, or null when the
/// scene has none. It never creates one.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so a level load makes it look again.
			if (instance == null)
			{
				instance = Object.FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
