// Stands in for the device's local notification service as Unity 4 exposes it
// (UnityEngine.NotificationServices, LocalNotification, CalendarInterval). It keeps the scheduled
// notifications in a list instead of handing them to the phone; nothing is shown.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CalendarInterval
    {
        Never = 0,
        Day = 16,
    }

    public sealed class LocalNotification
    {
        public DateTime fireDate;
        public string alertBody = string.Empty;
        public CalendarInterval repeatInterval = CalendarInterval.Never;
    }

    public static class NotificationServices
    {
        private static readonly List<LocalNotification> s_scheduled = new List<LocalNotification>();
        private static readonly List<LocalNotification> s_delivered = new List<LocalNotification>();

        public static LocalNotification[] scheduledLocalNotifications
        {
            get { return s_scheduled.ToArray(); }
        }

        public static int localNotificationCount
        {
            get { return s_delivered.Count; }
        }

        public static void ScheduleLocalNotification(LocalNotification notification)
        {
            s_scheduled.Add(notification);
        }

        public static void CancelAllLocalNotifications()
        {
            s_scheduled.Clear();
        }

        public static void ClearLocalNotifications()
        {
            s_delivered.Clear();
        }
    }
}
