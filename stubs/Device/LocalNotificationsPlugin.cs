// Stands in for the device's local notifications plug-in: it keeps the notifications scheduled and
// the kinds killed (a test or the example reads them) and logs each call; nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.plugins
{
	public enum NotificationType
	{
		THE_VAULT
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
			public NotificationInterval interval;
			public string title;
			public string message;
			public Dictionary<string, object> extras;
		}

		public static readonly List<Scheduled> Pending = new List<Scheduled>();
		public static readonly List<NotificationType> Killed = new List<NotificationType>();

		public static void KillNotification(NotificationType type)
		{
			Pending.RemoveAll(n => n.type == type);
			Killed.Add(type);
			Debug.Log("LocalNotificationsPlugin: killed " + type);
		}

		public static void PostNotification(NotificationType type, DateTime fireDate, NotificationInterval interval, string title, string message, Dictionary<string, object> extras)
		{
			Pending.Add(new Scheduled { type = type, fireDate = fireDate, interval = interval, title = title, message = message, extras = extras });
			Debug.Log("LocalNotificationsPlugin: " + type + " at " + fireDate + ": " + message);
		}
	}
}
