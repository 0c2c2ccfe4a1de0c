using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the one instance of a manager type. When there is none yet it is made on the next
/// frame (from the prefab Resources/&lt;type name&gt; when there is one) and handed to the callbacks.
/// </summary>
public class InstantiatorManager : MonoSingletonSelfGenerating<InstantiatorManager>
{
	Dictionary<string, List<Action<Component>>> waiting = new Dictionary<string, List<Action<Component>>>();

	/// <summary>
	/// Returns the instance when one exists (the callback is not called then), else null.
	/// </summary>
	public static Component GetInstanceOfType(string typeName, bool keepOnLoad, Action<Component> onInstance)
	{
		Type type = Type.GetType(typeName);
		if (type == null)
		{
			Debug.LogError("InstantiatorManager: no type " + typeName);
			return null;
		}
		Component existing = UnityEngine.Object.FindObjectOfType(type) as Component;
		if (existing != null)
		{
			return existing;
		}
		Instance.Request(type, keepOnLoad, onInstance);
		return null;
	}

	void Request(Type type, bool keepOnLoad, Action<Component> onInstance)
	{
		List<Action<Component>> callbacks;
		if (!waiting.TryGetValue(type.Name, out callbacks))
		{
			callbacks = new List<Action<Component>>();
			waiting[type.Name] = callbacks;
			StartCoroutine(Create(type, keepOnLoad));
		}
		if (onInstance != null)
		{
			callbacks.Add(onInstance);
		}
	}

	IEnumerator Create(Type type, bool keepOnLoad)
	{
		yield return null;
		GameObject prefab = Resources.Load<GameObject>(type.Name);
		GameObject go = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject(type.Name);
		Component instance = go.GetComponent(type) ?? go.AddComponent(type);
		if (keepOnLoad)
		{
			DontDestroyOnLoad(go);
		}
		List<Action<Component>> callbacks = waiting[type.Name];
		waiting.Remove(type.Name);
		Debug.Log("InstantiatorManager: made " + type.Name + " for " + callbacks.Count + " callers");
		foreach (Action<Component> callback in callbacks)
		{
			callback(instance);
		}
	}
}
