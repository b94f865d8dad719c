// Stands in for the GameAnalytics Unity SDK's GA_Debug: the log handler that would report logged errors.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GA_Debug
    {
        public static void HandleLog(string logString, string stackTrace, LogType type)
        {
        }
    }
}
