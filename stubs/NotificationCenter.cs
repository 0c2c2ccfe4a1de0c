// Stands in for the Unify-wiki NotificationCenter script: observers register for a notification
// name and receive each posted Notification by SendMessage to a method of that name.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter : MonoBehaviour
{
	static NotificationCenter defaultCenter;

	readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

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
		if (string.IsNullOrEmpty(name))
		{
			Debug.LogError("NotificationCenter.AddObserver: null or empty notification name");
			return;
		}
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			list = new List<Component>();
			observers[name] = list;
		}
		if (!list.Exists(o => o == observer))
		{
			list.Add(observer);
		}
	}

	public void RemoveObserver(Component observer, string name)
	{
		List<Component> list;
		if (name == null || !observers.TryGetValue(name, out list))
		{
			return;
		}
		list.RemoveAll(o => o == observer);
		if (list.Count == 0)
		{
			observers.Remove(name);
		}
	}

	public void PostNotification(Component aSender, string aName)
	{
		PostNotification(aSender, aName, null);
	}

	public void PostNotification(Component aSender, string aName, Hashtable aData)
	{
		if (string.IsNullOrEmpty(aName))
		{
			Debug.LogError("NotificationCenter.PostNotification: notification without a name");
			return;
		}
		List<Component> list;
		if (!observers.TryGetValue(aName, out list))
		{
			return;
		}
		Notification aNotification = new Notification(aSender, aName, aData);
		// A copy, since a receiver may add or remove observers while it runs.
		foreach (Component o in list.ToArray())
		{
			if (o)
			{
				o.gameObject.SendMessage(aName, aNotification, SendMessageOptions.DontRequireReceiver);
			}
		}
		list.RemoveAll(o => !o);
	}
}

public class Notification
{
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component aSender, string aName, Hashtable aData)
	{
		sender = aSender;
		name = aName;
		data = aData;
	}
}
