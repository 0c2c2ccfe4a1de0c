// Stands in for the Unify-wiki NotificationCenter script: observers register for a notification
// name and receive each posted Notification by SendMessage to a method of that name.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter : MonoBehaviour
{
	class Observer
	{
		public Component component;
		public object sender;
	}

	static NotificationCenter defaultCenter;

	readonly Dictionary<string, List<Observer>> observers = new Dictionary<string, List<Observer>>();

	// Kept across level loads: the persistent managers register only once.
	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (!defaultCenter)
			{
				GameObject go = new GameObject("Default Notification Center");
				DontDestroyOnLoad(go);
				defaultCenter = go.AddComponent<NotificationCenter>();
			}
			return defaultCenter;
		}
	}

	public void AddObserver(Component observer, string name)
	{
		AddObserver(observer, name, null);
	}

	// With a sender, only that sender's notifications of this name reach the observer.
	public void AddObserver(Component observer, string name, object sender)
	{
		if (string.IsNullOrEmpty(name))
		{
			Debug.LogError("NotificationCenter.AddObserver: null or empty notification name");
			return;
		}
		List<Observer> list;
		if (!observers.TryGetValue(name, out list))
		{
			list = new List<Observer>();
			observers[name] = list;
		}
		foreach (Observer o in list)
		{
			if (o.component == observer && o.sender == sender)
			{
				return;
			}
		}
		list.Add(new Observer { component = observer, sender = sender });
	}

	public void RemoveObserver(Component observer, string name)
	{
		List<Observer> list;
		if (name == null || !observers.TryGetValue(name, out list))
		{
			return;
		}
		list.RemoveAll(o => o.component == observer);
		if (list.Count == 0)
		{
			observers.Remove(name);
		}
	}

	public void PostNotification(Component aSender, string aName)
	{
		PostNotification(new Notification(aSender, aName));
	}

	public void PostNotification(Component aSender, string aName, Hashtable aData)
	{
		PostNotification(new Notification(aSender, aName, aData));
	}

	public void PostNotification(Notification aNotification)
	{
		if (aNotification == null || string.IsNullOrEmpty(aNotification.name))
		{
			Debug.LogError("NotificationCenter.PostNotification: notification without a name");
			return;
		}
		List<Observer> list;
		if (!observers.TryGetValue(aNotification.name, out list))
		{
			return;
		}
		// A copy, since a receiver may add or remove observers while it runs.
		foreach (Observer o in list.ToArray())
		{
			if (!o.component)
			{
				list.Remove(o);
				continue;
			}
			if (o.sender != null && !ReferenceEquals(o.sender, aNotification.sender))
			{
				continue;
			}
			o.component.gameObject.SendMessage(aNotification.name, aNotification, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class Notification
{
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component aSender, string aName)
	{
		sender = aSender;
		name = aName;
	}

	public Notification(Component aSender, string aName, Hashtable aData)
	{
		sender = aSender;
		name = aName;
		data = aData;
	}
}
