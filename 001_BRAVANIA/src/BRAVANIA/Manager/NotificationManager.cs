/*
 * Tied to the component's lifecycle: Awake and resuming the app call CleanNotification, while
 * pausing schedules two notifications — one ten seconds ahead and one for hour 12, flagged to
 * repeat daily.
 */
using System;
using UnityEngine;

namespace BRAVANIA.Manager
{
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
                NotificationMessage("10秒后发送", System.DateTime.Now.AddSeconds(10), false);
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
        public static void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay)
        {

        }
        void CleanNotification()
        {
            
        }

    }
}
