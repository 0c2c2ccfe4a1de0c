using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extension methods used across the game: object events, GetOrAddComponent and string.Localize.
/// A listener hears an event dispatched on the GameObject it registered with (a component stands
/// for its GameObject); a global event reaches every listener of that name.
/// </summary>
public static class GlobalExtensions
{
	private class EventObject : IEventObject
	{
		private string name;
		private GameObject source;

		public EventObject(string name, GameObject source)
		{
			this.name = name;
			this.source = source;
		}

		public string eventName
		{
			get { return name; }
		}

		public GameObject dispatcher
		{
			get { return source; }
		}
	}

	private class Listener
	{
		public MonoBehaviour owner;
		public string eventName;
		public GameObject dispatcher;
		public Action<IEventObject> handler;
	}

	private static List<Listener> listeners = new List<Listener>();

	public static void AddEventListener(this MonoBehaviour listener, string eventName, UnityEngine.Object dispatcher, Action<IEventObject> handler)
	{
		listeners.Add(new Listener { owner = listener, eventName = eventName, dispatcher = ToGameObject(dispatcher), handler = handler });
	}

	public static void RemoveEventListener(this MonoBehaviour listener, string eventName, UnityEngine.Object dispatcher, Action<IEventObject> handler)
	{
		GameObject go = ToGameObject(dispatcher);
		listeners.RemoveAll(l => l.owner == listener && l.eventName == eventName && l.dispatcher == go && l.handler == handler);
	}

	public static void DispatchEvent(this GameObject dispatcher, string eventName)
	{
		Dispatch(dispatcher, eventName, false);
	}

	public static void DispatchGlobalEvent(this GameObject dispatcher, string eventName)
	{
		Dispatch(dispatcher, eventName, true);
	}

	public static T GetOrAddComponent<T>(this Component component) where T : Component
	{
		T found = component.GetComponent<T>();
		if (found == null)
		{
			found = component.gameObject.AddComponent<T>();
		}
		return found;
	}

	public static string Localize(this string key, string fallback)
	{
		return Localization.Localize(key, fallback);
	}

	private static GameObject ToGameObject(UnityEngine.Object obj)
	{
		Component component = obj as Component;
		return component != null ? component.gameObject : obj as GameObject;
	}

	private static void Dispatch(GameObject dispatcher, string eventName, bool global)
	{
		// Listeners destroyed since they registered are dropped; a handler may add or remove
		// listeners while the event is delivered.
		listeners.RemoveAll(l => l.owner == null);
		IEventObject e = new EventObject(eventName, dispatcher);
		foreach (Listener l in listeners.ToArray())
		{
			if (l.eventName == eventName && (global || (l.dispatcher != null && l.dispatcher == dispatcher)) && l.owner != null)
			{
				l.handler(e);
			}
		}
	}
}
