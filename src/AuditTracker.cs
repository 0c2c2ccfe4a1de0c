using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Debug tool that, while active, keeps an audit trail of the player and date notifications, and
/// logs each.
/// </summary>
public class AuditTracker : MonoBehaviour
{
	private static readonly string[] watched = { "UpdatePlayerStats", "OnLevelUp", "OnSimulatedDateChanged" };
	public List<string> trail = new List<string>();

	private bool active;

	public bool activate
	{
		get { return active; }
		set
		{
			foreach (string name in watched)
			{
				if (value)
				{
					NotificationCenter.DefaultCenter.AddObserver(this, name);
				}
				else
				{
					NotificationCenter.DefaultCenter.RemoveObserver(this, name);
				}
			}
			active = value;
		}
	}

	private void UpdatePlayerStats(Notification n) { Audit("UpdatePlayerStats", n); }
	private void OnLevelUp(Notification n) { Audit("OnLevelUp", n); }
	private void OnSimulatedDateChanged(Notification n) { Audit("OnSimulatedDateChanged", n); }

	private void Audit(string name, Notification n)
	{
		string line = name + " from " + n.sender;
		trail.Add(line);
		Debug.Log("AuditTracker: " + line);
	}
}
