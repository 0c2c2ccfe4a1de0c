// Stand-in for the analytics back-ends the game reports to: records and logs each event it gets;
// nothing is sent anywhere.
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class AnalyticsBackend : Tracker
{
	public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Received = new List<KeyValuePair<string, Dictionary<string, object>>>();

	public override void trackEvent(string eventName, Dictionary<string, object> data)
	{
		Received.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, data));
		Debug.Log("Analytics: " + eventName + " " + Json.Serialize(data));
	}
}
