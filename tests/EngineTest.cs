using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine (no objects, empty PlayerPrefs, time at zero).
public abstract class EngineTest
{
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

	// Sets a [SerializeField] private field, as the inspector does.
	protected static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
