using System;
using UnityEngine;

namespace BRAVANIA.Manager
{
    /// <summary>
    /// Clears notifications on start and when the app resumes, and schedules them when it pauses.
    /// The scheduling methods have empty bodies.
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

        public static void NotificationMessage(string message, int hour, bool isRepeatDay)
        {
        }

        public static void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
        {
        }

        private void CleanNotification()
        {
        }
    }
}
