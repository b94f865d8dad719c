// Stands in for the GameAnalytics Unity SDK (GameAnalyticsSDK.GameAnalytics): an analytics service; events go nowhere.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        /// <summary>
        /// Nothing is validated here, unlike the real SDK, which drops events with invalid
        /// arguments.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
        }

        public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
        }

        public static void NewErrorEvent(GA_Error.GAErrorSeverity severity, string message)
        {
        }
    }
}
