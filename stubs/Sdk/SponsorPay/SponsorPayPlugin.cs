// Stands in for the Fyber (SponsorPay) Unity plugin's SponsorPayPlugin: a rewarded-video ad service with no ads behind
// it. An offer request finds none unless a test's own call sets OffersAvailable.
namespace SponsorPay
{
    public class SponsorPayPlugin
    {
        private bool _offerReady;

        /// <summary>
        /// Whether a video offer request finds one; false unless a test sets it.
        /// </summary>
        public static bool OffersAvailable { get; set; }

        public event NativeExceptionHandler OnNativeExceptionReceived;

        public event BrandEngageRequestResponseReceivedHandler OnBrandEngageRequestResponseReceived;

        public event BrandEngageRequestErrorReceivedHandler OnBrandEngageRequestErrorReceived;

        public event BrandEngageResultHandler OnBrandEngageResultReceived;

        public void Start(string appId, string userId, string securityToken)
        {
        }

        public void ShowBrandEngageRewardNotification(bool showNotification)
        {
        }

        public void ShowVCSNotifications(bool showNotification)
        {
        }

        public void RequestBrandEngageOffers(string currencyName, bool queryVCS)
        {
            _offerReady = OffersAvailable;
            if (OnBrandEngageRequestResponseReceived != null)
            {
                OnBrandEngageRequestResponseReceived(_offerReady);
            }
        }

        /// <summary>
        /// Plays the offer found by the last request to its end, or reports ERROR when there is none.
        /// </summary>
        public void StartBrandEngage()
        {
            var result = _offerReady ? "CLOSE_FINISHED" : "ERROR";
            _offerReady = false;
            if (OnBrandEngageResultReceived != null)
            {
                OnBrandEngageResultReceived(result);
            }
        }
    }
}
