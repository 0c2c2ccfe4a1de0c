using UnityEngine;

/// <summary>
/// Finds the machine's MinigameHolder, loading its prefab "MinigameHolder" when the scene has none.
/// </summary>
public class MiniGameLoadAtlas
{
	public static MinigameHolder GrabMinigameHolder()
	{
		MinigameHolder holder = Object.FindObjectOfType<MinigameHolder>();
		if (holder == null)
		{
			GameObject prefab = Resources.Load<GameObject>("MinigameHolder");
			if (prefab != null)
			{
				holder = ((GameObject)Object.Instantiate(prefab)).GetComponent<MinigameHolder>();
			}
		}
		return holder;
	}
}
