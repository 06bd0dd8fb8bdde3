// Stands in for the device's local notification service as Unity 4 exposes it
// (UnityEngine.NotificationServices, LocalNotification, CalendarUnit). A plain stand-in:
// nothing is handed to a phone, nothing is shown.
using System;

namespace UnityEngine
{
    public enum CalendarUnit
    {
        Day = 16,
    }

    public sealed class LocalNotification
    {
        public DateTime fireDate;
        public string alertBody = string.Empty;
        public CalendarUnit repeatInterval;
    }

    public static class NotificationServices
    {
        public static void ScheduleLocalNotification(LocalNotification notification)
        {
        }

        public static void CancelAllLocalNotifications()
        {
        }

        public static void ClearLocalNotifications()
        {
        }
    }
}
