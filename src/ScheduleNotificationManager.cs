using System;
using pririto.plugins;

/// <summary>
/// QA notification scheduling: the friend-bonus and machine-offer notifications, due two seconds
/// from now, handed to the local notifications plug-in.
/// </summary>
public class ScheduleNotificationManager
{
	public static void ScheduleHackedNotifications()
	{
		LocalNotificationsPlugin.PostNotification(NotificationType.FRIEND_BONUS, DateTime.UtcNow.AddSeconds(2), null, "A friend sent you a bonus!", null);
	}

	public static void ScheduleHackedMachinNotifications()
	{
		LocalNotificationsPlugin.PostNotification(NotificationType.MACHINE_OFFER, DateTime.UtcNow.AddSeconds(2), null, "A new machine is waiting for you!", null);
	}
}
