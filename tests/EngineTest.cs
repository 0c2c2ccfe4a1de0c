using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine (no objects, empty PlayerPrefs, time at zero).
public abstract class EngineTest
{
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

	protected EngineTest()
	{
		EngineHost.Reset();
	}

	protected static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	protected static UILabel Label(Component parent)
	{
		return NGUITools.AddChild(parent.gameObject).AddComponent<UILabel>();
	}

	protected static bool Logged(string text)
	{
		return EngineHost.Logs.Exists(l => l.Contains(text));
	}

	// Sets a [SerializeField] private field, as the inspector does.
	protected static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, Any).SetValue(target, value);
	}

	protected static T Get<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, Any).GetValue(target);
	}

	protected static void Static(Type type, string field, object value)
	{
		type.GetField(field, Any).SetValue(null, value);
	}
}
