using UnityEngine;

/// <summary>
/// Makes its object's windows from the prefabs of one Resources folder, each named exactly like the
/// type of the window's component.
/// </summary>
public class PrefabsFromFolder : MonoBehaviour
{
	public string folder = "prefabs/PlayerProfilePopups";

	/// <summary>
	/// A copy of the prefab named like T, made a child of this object; null when there is no such
	/// prefab (the name must match in case too) or it lacks a T.
	/// </summary>
	public T LoadStrictlyTypeNamedPrefab<T>() where T : Component
	{
		string typeName = typeof(T).Name;
		GameObject prefab = Resources.Load<GameObject>(folder + "/" + typeName);
		if (prefab == null || prefab.name != typeName || prefab.GetComponent<T>() == null)
		{
			return null;
		}
		GameObject window = NGUITools.AddChild(gameObject, prefab);
		window.name = typeName;
		return window.GetComponent<T>();
	}
}
