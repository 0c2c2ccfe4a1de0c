// Stands in for the device's local notifications plug-in: it keeps the kind and time of each
// notification scheduled (a test reads them) and logs each call; nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.plugins
{
	public enum NotificationType
	{
		THE_VAULT,
		BONUS_CREDITS,
		VIP_FRIDAY,
		FRIEND_BONUS,
		MACHINE_OFFER
	}

	public enum NotificationInterval
	{
		NO_INTERVAL
	}

	public class LocalNotificationsPlugin
	{
		public class Scheduled
		{
			public NotificationType type;
			public DateTime fireDate;
		}

		public static readonly List<Scheduled> Pending = new List<Scheduled>();

		public static void KillNotification(NotificationType type)
		{
			Pending.RemoveAll(n => n.type == type);
			Debug.Log("LocalNotificationsPlugin: killed " + type);
		}

		public static void PostNotification(NotificationType type, DateTime fireDate, string title, Dictionary<string, object> extras)
		{
			PostNotification(type, fireDate, NotificationInterval.NO_INTERVAL, title, string.Empty, extras);
		}

		public static void PostNotification(NotificationType type, DateTime fireDate, string title, string message, Dictionary<string, object> extras)
		{
			PostNotification(type, fireDate, NotificationInterval.NO_INTERVAL, title, message, extras);
		}

		public static void PostNotification(NotificationType type, DateTime fireDate, NotificationInterval interval, string title, string message, Dictionary<string, object> extras)
		{
			Pending.Add(new Scheduled { type = type, fireDate = fireDate });
			Debug.Log("LocalNotificationsPlugin: " + type + " at " + fireDate + ": " + message);
		}
	}
}
