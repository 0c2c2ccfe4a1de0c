// Stands in for device plug-ins: scheduling the game's local notifications (ScheduleNotificationManager)
// and deep links at start-up (DeeplinkDelegate). Nothing reaches a device; requests are kept and logged.
using System.Collections.Generic;
using UnityEngine;

public class ScheduleNotificationManager
{
	public static readonly List<string> Scheduled = new List<string>();

	// The friend-bonus notification, due at once (QA).
	public static void ScheduleHackedNotifications()
	{
		Schedule("friend_bonus");
	}

	// The new-machine offer notification, due at once (QA).
	public static void ScheduleHackedMachinNotifications()
	{
		Schedule("machine_offer");
	}

	static void Schedule(string type)
	{
		Scheduled.Add(type);
		Debug.Log("ScheduleNotificationManager: " + type + " notification scheduled");
	}
}

public class DeeplinkDelegate
{
	public static bool simulated;

	// Runs the start-up deep-link handling again as if the app had just been opened; there is no link here.
	public static void SimulateStart(bool force)
	{
		simulated = force;
		Debug.Log("DeeplinkDelegate: start simulated, no deep link");
	}
}
