// Stands in for the GameAnalytics Unity SDK's GA_Progression: holds the progression statuses.
namespace GameAnalyticsSDK
{
    public static class GA_Progression
    {
        public enum GAProgressionStatus
        {
            GAProgressionStatusStart,
            GAProgressionStatusComplete,
            GAProgressionStatusFail
        }
    }
}
