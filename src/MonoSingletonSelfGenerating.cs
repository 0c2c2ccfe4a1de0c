using UnityEngine;

/// <summary>
/// Singleton that makes its own GameObject (kept across level loads) when none is in the scene.
/// </summary>
public class MonoSingletonSelfGenerating<T> : MonoBehaviour where T : MonoBehaviour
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
				GameObject go = new GameObject(typeof(T).Name);
				Object.DontDestroyOnLoad(go);
				// AddComponent runs Awake at once; an Awake that asks for Instance finds this one.
				instance = go.AddComponent<T>();
			}
			return instance;
		}
	}
}
