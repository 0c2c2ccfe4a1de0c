using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Feature directory: optional feature managers register here, and other code reaches them by type
/// without depending on them. When a feature is absent or off, Execute gives the caller's default.
/// </summary>
public class FD : MonoSingletonSelfGenerating<FD>
{
	private Dictionary<Type, IFeature> features = new Dictionary<Type, IFeature>();
	private Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public void RegisterManager(IFeature feature)
	{
		features[feature.GetType()] = feature;
		Debug.Log("FD: registered " + feature.GetType().Name);
	}

	public bool IsAvailable<T>()
	{
		return GetFeature(typeof(T)) != null;
	}

	public void Execute<T>(string methodName, object[] args)
	{
		RunAction(typeof(T), methodName, args);
	}

	public T2 Execute<T1, T2>(string methodName, T2 defaultValue)
	{
		if (GetFeature(typeof(T1)) == null)
		{
			return defaultValue;
		}
		object result = RunAction(typeof(T1), methodName, new object[0]);
		return result is T2 ? (T2)result : defaultValue;
	}

	public void AddListener<T1, T2>(string eventName, Action<T2> callback)
	{
		string key = typeof(T1).Name + "." + eventName;
		if (!listeners.ContainsKey(key))
		{
			listeners.Add(key, new List<Delegate>());
		}
		listeners[key].Add(callback);
	}

	/// <summary>
	/// Called by the feature T1 to tell its listeners about eventName. Listeners whose object has
	/// been destroyed are dropped.
	/// </summary>
	public void Dispatch<T1, T2>(string eventName, T2 value)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(typeof(T1).Name + "." + eventName, out list))
		{
			return;
		}
		list.RemoveAll(d => d.Target is UnityEngine.Object && (UnityEngine.Object)d.Target == null);
		foreach (Delegate d in list.ToArray())
		{
			((Action<T2>)d)(value);
		}
	}

	private IFeature GetFeature(Type type)
	{
		IFeature feature;
		if (!features.TryGetValue(type, out feature))
		{
			return null;
		}
		// A manager destroyed since it registered is gone, as is one whose feature is switched off.
		if ((feature is UnityEngine.Object && (UnityEngine.Object)feature == null) || !feature.IsAvailable)
		{
			return null;
		}
		return feature;
	}

	private object RunAction(Type type, string methodName, object[] args)
	{
		IFeature feature = GetFeature(type);
		if (feature == null)
		{
			return null;
		}
		MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null || method.GetCustomAttributes(typeof(FeatureActionAttribute), true).Length == 0)
		{
			Debug.LogError("FD: " + type.Name + " has no [FeatureAction] " + methodName);
			return null;
		}
		return method.Invoke(feature, args);
	}
}
