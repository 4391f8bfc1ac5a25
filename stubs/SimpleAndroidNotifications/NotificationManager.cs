// Stands in for Simple Android Notifications' NotificationManager: the device's scheduled
// notifications, kept in a list (read by the host and tests) and printed when sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static readonly List<NotificationParams> scheduled = new List<NotificationParams>();

        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            scheduled.Add(new NotificationParams
            {
                Delay = delay,
                Title = title,
                Message = message,
                SmallIconColor = smallIconColor,
                SmallIcon = smallIcon
            });
            Debug.Log("Notification in " + delay + ": " + title + " - " + message);
        }

        public static void CancelAll()
        {
            scheduled.Clear();
        }
    }
}
