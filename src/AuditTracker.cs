/*
 * Setting activate to true registers this component with the default NotificationCenter under each
 * watched name, and setting it to false removes it. Each matching handler passes the notification
 * to Audit, which logs its name and sender.
 */
using UnityEngine;

/// <summary>
/// Debug tool that, while active, logs each player and date notification.
/// </summary>
public class AuditTracker : MonoBehaviour
{
	private static readonly string[] watched = { "UpdatePlayerStats", "OnLevelUp", "OnSimulatedDateChanged" };

	public bool activate
	{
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
		}
	}

	private void UpdatePlayerStats(Notification n) { Audit(n); }
	private void OnLevelUp(Notification n) { Audit(n); }
	private void OnSimulatedDateChanged(Notification n) { Audit(n); }

	private void Audit(Notification n)
	{
		Debug.Log("AuditTracker: " + n.name + " from " + n.sender);
	}
}
