using System;
using UnityEngine;

namespace BRAVANIA.Manager
{
    /// <summary>
    /// Clears notifications on start and when the app resumes, and schedules them when it pauses,
    /// through the device's local notification service.
    /// </summary>
    public class NotificationManager : MonoBehaviour
    {
        void Awake()
        {
            CleanNotification();
        }

        void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                NotificationMessage("10秒后发送", DateTime.Now.AddSeconds(10), false);
                NotificationMessage("每天中午12点推送", 12, true);
            }
            else
            {
                CleanNotification();
            }
        }

        /// <summary>
        /// At the given hour today, or tomorrow when that hour has passed.
        /// </summary>
        public static void NotificationMessage(string message, int hour, bool isRepeatDay)
        {
            DateTime now = DateTime.Now;
            DateTime date = new DateTime(now.Year, now.Month, now.Day, hour, 0, 0);
            if (date <= now)
            {
                date = date.AddDays(1);
            }
            NotificationMessage(message, date, isRepeatDay);
        }

        public static void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
        {
            LocalNotification notification = new LocalNotification();
            notification.fireDate = newDate;
            notification.alertBody = message;
            notification.repeatInterval = isRepeatDay ? CalendarUnit.Day : 0;
            NotificationServices.ScheduleLocalNotification(notification);
        }

        private void CleanNotification()
        {
            NotificationServices.ClearLocalNotifications();
            NotificationServices.CancelAllLocalNotifications();
        }
    }
}
