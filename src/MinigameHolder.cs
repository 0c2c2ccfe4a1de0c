using UnityEngine;

/// <summary>
/// The machine's mini games, each with its themed atlas.
/// </summary>
public class MinigameHolder : MonoBehaviour
{
	public MinigameAttribute[] attributes = new MinigameAttribute[0];

	public MinigameAttribute GetAttributeFromName(string name)
	{
		foreach (MinigameAttribute attribute in attributes)
		{
			if (attribute.name == name)
			{
				return attribute;
			}
		}
		Debug.Log("MinigameHolder: no mini game named " + name);
		return null;
	}
}
