using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An analytics tracker. App.Tracker is the one the game talks to; track hands each event on to
/// every tracker added to it.
/// </summary>
public class Tracker
{
	List<Tracker> trackers = new List<Tracker>();

	public void AddTracker(Tracker tracker)
	{
		trackers.Add(tracker);
	}

	public void track(string eventName, Dictionary<string, object> data, bool flush)
	{
		Debug.Log("Tracker: " + eventName + (flush ? " (flush)" : ""));
		foreach (Tracker tracker in trackers)
		{
			tracker.trackEvent(eventName, data);
		}
	}

	public virtual void trackEvent(string eventName, Dictionary<string, object> data)
	{
	}
}
