using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Analytics: records each tracked event (the back-ends are plug-ins this build does not have).
/// </summary>
public class Tracker
{
	public void track(string eventName, Dictionary<string, object> data, bool immediate)
	{
		Debug.Log("Track " + eventName + (immediate ? " (now) " : " ") + Json.Serialize(data));
	}
}
