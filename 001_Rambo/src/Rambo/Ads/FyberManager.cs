/*
 * Adapts the SponsorPay plugin's rewarded video to the AdProvider interface. Init subscribes to
 * the plugin's events, starts the plugin with the app id, the current user id and the token, turns
 * off its own notifications, and requests an offer. Each response records whether a video is ready
 * and reports every content option as available or not in one call. Show blocks Core reloads and
 * starts the video. The result handler lifts the block, turns the result into a reward or a close,
 * and requests the next video.
 */
namespace Rambo.Ads
{
    using System.Collections.Generic;
    using Elravan.SharedLogic;
    using SharedLogic;
    using lanvetor.rambo.defData;
    using SponsorPay;
    using UnityEngine;

    public class FyberManager : AdProvider
    {
        public FyberManager()
        {
        }

        /// <summary>
        /// Must be set before Init, because Init reads the user id from it.
        /// </summary>
        public ISharedLogic SharedLogic { get; set; }

        private const string _appId = "YOUR_FYBER_APP_ID";

        private const string _securityToken = "YOUR_FYBER_SECURITY_TOKEN";

        private SponsorPayPlugin _sponsorPayPlugin;

        /// <summary>
        /// A single flag covers every content option; IsAdAvailable ignores its argument.
        /// </summary>
        public bool _isVideoAvailable;

        public override void Init()
        {
            base.Init();

            // The plugin reference is only assigned here, so OnDestroy and RequestVideo depend on
            // Init having run first.
            _sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
            string userId = SharedLogic.Data.self.userId;
            _sponsorPayPlugin.OnNativeExceptionReceived += OnNativeExceptionReceived;
            _sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnBrandEngageRequestResponseReceived;
            _sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnBrandEngageRequestErrorReceived;
            _sponsorPayPlugin.OnBrandEngageResultReceived += OnBrandEngageResultReceived;
            _sponsorPayPlugin.Start(FyberManager._appId, userId, FyberManager._securityToken);
            _sponsorPayPlugin.ShowBrandEngageRewardNotification(false);
            _sponsorPayPlugin.ShowVCSNotifications(false);

            RequestVideo();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _sponsorPayPlugin.OnNativeExceptionReceived -= OnNativeExceptionReceived;
            _sponsorPayPlugin.OnBrandEngageRequestResponseReceived -= OnBrandEngageRequestResponseReceived;
            _sponsorPayPlugin.OnBrandEngageRequestErrorReceived -= OnBrandEngageRequestErrorReceived;
            _sponsorPayPlugin.OnBrandEngageResultReceived -= OnBrandEngageResultReceived;
        }

        private void OnNativeExceptionReceived(string message)
        {
            Debug.LogWarning("Sponsor Pay Error: " + message);
        }

        public void RequestVideo()
        {
            // No new request is made while a video is already ready.
            if(_isVideoAvailable)
            {
                return;
            }
            _sponsorPayPlugin.RequestBrandEngageOffers(null, false);
        }

        private void OnBrandEngageRequestResponseReceived(bool offersAvailable)
        {
            _isVideoAvailable = offersAvailable;

            // Any response, even one with no offers, marks the service as reachable; only the
            // error handler marks it unavailable.
            IsServiceAvailable = true;
            if(offersAvailable)
            {
                Debug.Log("video offer available");
            }
            else
            {
                Debug.Log("no offers available");
            }

            var available = new List<AdContentOptionDef>();
            available.AddRange(ContentOptions.Values);
            OnAdAvailable(available, offersAvailable);
        }

        private void OnBrandEngageRequestErrorReceived(string message)
        {
            Debug.LogWarning("Sponsor Pay Error: " + message);
            IsServiceAvailable = false;
        }

        public override void Show(AdContentOptionDef adContent)
        {
            base.Show(adContent);

            // Stays true until the plugin reports a result in OnBrandEngageResultReceived.
            Core.ReloadDisabled = true;
            _sponsorPayPlugin.StartBrandEngage();
        }

        private void OnBrandEngageResultReceived(string message)
        {
            Core.ReloadDisabled = false;
            // The video counts as used whatever the result was.
            _isVideoAvailable = false;
            if(message == "CLOSE_FINISHED")
            {
                OnReward();
            }
            else if(message == "CLOSE_ABORTED")
            {
                OnClosed();
            }
            else if(message == "ERROR")
            {
                Debug.LogWarning("Sponsor Pay Error: An unknown error has occurred");
            }

            // The next video is requested after every result.
            RequestVideo();
        }

        public override bool IsAdAvailable(AdContentOptionDef adContent)
        {
            return _isVideoAvailable;
        }
    }
}
