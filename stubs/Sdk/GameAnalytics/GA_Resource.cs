// Stands in for the GameAnalytics Unity SDK's GA_Resource: holds the resource flow types.
namespace GameAnalyticsSDK
{
    public static class GA_Resource
    {
        public enum GAResourceFlowType
        {
            Source,
            Sink
        }
    }
}
