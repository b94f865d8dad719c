// Stands in for the game's Android plugin com.elravan.LocalNotifications.LocalNotification (the device's alarm
// service), reached through AndroidJavaClass static calls: it keeps the alarms scheduled and not cancelled.
using System.Collections.Generic;
using System.Linq;

namespace com.elravan.LocalNotifications
{
    public static class LocalNotification
    {
        private static readonly Dictionary<string, string> Alarms = new Dictionary<string, string>();

        public static bool ScheduleNotification(string id, string ticker, string title, string subTitle, long timeDelay, long timeInterval, long removeDelay)
        {
            Alarms[id] = title + "\n" + subTitle;
            return true;
        }

        public static bool CancelAlarm(string notificationId)
        {
            return Alarms.Remove(notificationId);
        }

        public static bool CancelAllAlarms()
        {
            Alarms.Clear();
            return true;
        }

        /// <summary>The ids of the alarms that are scheduled and not cancelled.</summary>
        public static string[] GetActiveNotifications()
        {
            return Alarms.Keys.ToArray();
        }
    }
}
