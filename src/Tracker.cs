/*
 * Fans analytics calls out: each virtual call on a Tracker is repeated on every tracker in its
 * list, in the order they were added. A subclass that overrides a call records it there and
 * forwards it only if it calls base. track logs, then hands on to trackEvent, so its flush flag
 * changes only the log line.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An analytics tracker. App.Tracker is the one the game talks to: it hands each call on to every
/// tracker added to it; a tracker subclass overrides the calls it records.
/// </summary>
public class Tracker
{
	List<Tracker> trackers = new List<Tracker>();

	public void AddTracker(Tracker tracker)
	{
		// There is no duplicate check, so a tracker added twice receives every call twice.
		trackers.Add(tracker);
	}

	public void track(string eventName, Dictionary<string, object> data, bool flush)
	{
		Debug.Log("Tracker: " + eventName + (flush ? " (flush)" : ""));
		// This is a virtual call, so on a subclass it reaches that subclass's override of
		// trackEvent.
		trackEvent(eventName, data);
	}

	public virtual void identify(string id)
	{
		foreach (Tracker t in trackers) t.identify(id);
	}

	public virtual void increment(string eventName, string eventValue)
	{
		foreach (Tracker t in trackers) t.increment(eventName, eventValue);
	}

	public virtual void peopleIncrement(string eventName, string eventValue)
	{
		foreach (Tracker t in trackers) t.peopleIncrement(eventName, eventValue);
	}

	public virtual void trackEvent(string eventName, Dictionary<string, object> data)
	{
		foreach (Tracker t in trackers) t.trackEvent(eventName, data);
	}

	public virtual void trackEvent(string eventName, string propertyName, string propertyValue)
	{
		foreach (Tracker t in trackers) t.trackEvent(eventName, propertyName, propertyValue);
	}

	public virtual void peopleProperty(string propertyName, string propertyValue)
	{
		foreach (Tracker t in trackers) t.peopleProperty(propertyName, propertyValue);
	}

	public virtual void superProperty(string propertyName, string propertyValue)
	{
		foreach (Tracker t in trackers) t.superProperty(propertyName, propertyValue);
	}

	public virtual void trackCharge(string amount, Dictionary<string, object> options)
	{
		foreach (Tracker t in trackers) t.trackCharge(amount, options);
	}
}
