// Stand-in for the Android notification plug-in (Assets.SimpleAndroidNotifications): it writes the
// notification it would schedule to the log.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Message
    }

    public static class NotificationManager
    {
        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            Debug.Log("Notification in " + delay + ": " + title + ": " + message);
        }
    }
}
