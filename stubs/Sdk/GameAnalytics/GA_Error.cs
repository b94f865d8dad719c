// Stands in for the GameAnalytics Unity SDK's GA_Error: holds the error severities.
namespace GameAnalyticsSDK
{
    public static class GA_Error
    {
        public enum GAErrorSeverity
        {
            GAErrorSeverityDebug,
            GAErrorSeverityInfo,
            GAErrorSeverityWarning,
            GAErrorSeverityError,
            GAErrorSeverityCritical
        }
    }
}
