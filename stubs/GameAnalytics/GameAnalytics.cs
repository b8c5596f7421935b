// Stand-in for the GameAnalytics SDK: records the events it is given, in order, and logs each one.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail
    }

    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            Events.Add("design:" + eventName);
            UnityEngine.Debug.Log("GameAnalytics " + Events[Events.Count - 1]);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02)
        {
            Events.Add("progression:" + status + ":" + progression01 + ":" + progression02);
            UnityEngine.Debug.Log("GameAnalytics " + Events[Events.Count - 1]);
        }
    }
}
