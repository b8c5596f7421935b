using System;
using I2.Loc;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Local notifications by id: scheduling again under an id replaces the earlier one. The fire time is
    /// game time (server clock) and nothing is scheduled while notifications are off in the settings.
    /// </summary>
    public static class NotificationManager
    {
        public static void ScheduleLocalNotification(int id, string message, DateTime fireTime)
        {
            if (!GameSettings.GetNotificationState())
            {
                return;
            }

            TimeSpan delay = fireTime - UserDataManager.Instance.GetCurrentTime();
            // A time already passed would fire at once; it is dropped instead.
            if (delay <= TimeSpan.Zero)
            {
                return;
            }

            global::AndroidLocalNotification.SendNotification(id, delay, ScriptLocalization.GAME_NAME, message);
        }

        public static void CancelScheduledNotification(int id)
        {
            global::AndroidLocalNotification.CancelNotification(id);
        }
    }
}
