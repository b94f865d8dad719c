// Stands in for the MobileAppTracking (Tune) Unity plugin's MATBinding: an attribution service; events go nowhere.
namespace MATSDK
{
    public static class MATBinding
    {
        public static void Init(string advertiserId, string conversionKey)
        {
        }

        /// <summary>
        /// No deferred deep link is ever looked up or reported here, unlike the real plugin.
        /// </summary>
        public static void CheckForDeferredDeeplink()
        {
        }

        public static void AutomateIapEventMeasurement(bool automate)
        {
        }

        public static void MeasureEvent(string eventName)
        {
        }

        public static void MeasureEvent(MATEvent tuneEvent)
        {
        }

        public static void MeasureSession()
        {
        }

        public static void SetDeepLink(string deepLinkUrl)
        {
        }

        public static void SetUserId(string userId)
        {
        }

        public static void SetExistingUser(bool isExistingUser)
        {
        }

        public static void SetFacebookUserId(string facebookUserId)
        {
        }
    }
}
