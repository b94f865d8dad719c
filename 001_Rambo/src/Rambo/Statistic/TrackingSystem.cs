/*
 * Fans out game milestones to the AppsFlyer, Facebook, MATBinding and Chartboost SDKs: launch,
 * tutorial end, level-ups, purchases, ad views and Facebook connect and invite. Each method builds
 * its own parameter set for each SDK. A lazily created singleton holds the setup. On first access
 * to Instance it creates GameObjects hosting the Chartboost component and
 * AppsFlyerTrackerCallbacks, and AppStart addresses the callbacks object by name when it
 * configures AppsFlyer. Money amounts arrive in hundredths and are divided by 100 for most revenue
 * fields, though the Facebook and Chartboost purchase calls receive them raw.
 */
using System.Collections.Generic;
using Facebook.Unity;
using MATSDK;
using UnityEngine;

namespace Rambo.Statistic
{
    public class TrackingSystem
    {
        /// <summary>
        /// Null until the first access to Instance.
        /// </summary>
        private static TrackingSystem _instance;

        /// <summary>
        /// Private, so Instance is the only way to get the object.
        /// </summary>
        private TrackingSystem()
        {
        }

        public static TrackingSystem Instance
        {
            get
            {
                // The first access also creates two scene GameObjects, so it must run on Unity's
                // main thread.
                if (_instance == null)
                {
                    GameObject chartboost = new GameObject("Chartboost");
                    chartboost.AddComponent<ChartboostSDK.Chartboost>();
                    // This name must match the object name passed to AppsFlyer.loadConversionData
                    // in AppStart, which reaches the callbacks by name.
                    GameObject callbacks = new GameObject("AppsFlyerTrackerCallbacks");
                    callbacks.AddComponent<AppsFlyerTrackerCallbacks>();
                    _instance = new TrackingSystem();
                }
                return _instance;
            }
        }

        public void AppStart()
        {
            AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
            // init tune
            MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
            MATBinding.CheckForDeferredDeeplink();
            MATBinding.AutomateIapEventMeasurement(true);

            AppsFlyer.setAppID("YOUR_APP_ID");
            // Conversion results arrive as messages to the AppsFlyerTrackerCallbacks object,
            // through the named success and error methods.
            AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
            // IMEI and Android ID collection are switched off before the launch is tracked.
            AppsFlyer.setCollectIMEI(false);
            AppsFlyer.setCollectAndroidID(false);
            AppsFlyer.getConversionData();
            // The launch is tracked last, after the key, app id and callbacks are set.
            AppsFlyer.trackAppLaunch();
        }

        public void TutorEnd()
        {
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            AppsFlyer.trackRichEvent("completetutorial", eventValue);

            FB.LogAppEvent("complete tutorial");
            MATBinding.MeasureEvent("tutorial_complete");
        }

        public void LevelUp(int level)
        {
            // AppsFlyer and Chartboost are told only about level 4.
            if (level == 4)
            {
                Dictionary<string, string> eventValue = new Dictionary<string, string>();
                eventValue.Add("level", level.ToString());
                AppsFlyer.trackRichEvent("completelevel", eventValue);

                ChartboostSDK.Chartboost.trackLevelInfo("levelUp", ChartboostSDK.CBLevelType.HIGHEST_LEVEL_REACHED, level, "level reached");
            }

            string eventName = null;
            // Facebook gets a milestone name one above the input level: 9 gives "complete level
            // 10", 19 gives 20 and 29 gives 30. Other levels send nothing to Facebook.
            switch (level)
            {
                case 9:
                case 19:
                case 29:
                    eventName = $"complete level {level + 1}";
                    break;
            }

            if (eventName != null)
            {
                FB.LogAppEvent(eventName);
            }


            // MATBinding receives every level, not just the milestones.
            MATBinding.MeasureEvent(new MATEvent("level_achieved") { level = level });
        }

        public void FirstPayment(string currency, int amount)
        {
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            // amount is in hundredths: 499 becomes "4.99", formatted with the current culture.
            eventValue.Add("af_price", (amount / 100.0f).ToString());
            eventValue.Add("af_currency", currency);
            AppsFlyer.trackRichEvent("firstPurchase", eventValue);
            FB.LogAppEvent("first purchase", parameters: new Dictionary<string, object> { { "price", (amount / 100.0f).ToString() }, { "currency", currency } });
            // MAT revenue is rounded to a whole unit: 499 becomes 4.99, then 5.
            MATEvent firstPurchaseEvent = new MATEvent("first_purchase") { currencyCode = currency, revenue = System.Math.Round(amount / 100.0f) };
            MATBinding.MeasureEvent(firstPurchaseEvent);
        }

        /// <summary>
        /// Called by StatisticSystem.PaymentEvent for both admin and regular payments.
        /// </summary>
        public void Payment(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string userId)
        {
            // A Facebook failure is logged and does not stop the AppsFlyer, MAT or Chartboost
            // calls.
            try
            {
                // The Facebook value is the raw amount, not divided by 100, so 499 stays 499.
                FB.LogAppEvent("purchase " + itemId, (float)amount);
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }

            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("af_revenue", (amount / 100.0f).ToString());
            eventValue.Add("af_currency", currency);
            eventValue.Add("user_id", userId);
            AppsFlyer.trackRichEvent("purchase", eventValue);

            MATEvent purchaseEvent = new MATEvent("purchase") { revenue = amount / 100.0f, currencyCode = currency, eventItems = new MATItem[] { new MATItem(itemId) } };
            // The single item carries the whole revenue, with quantity 1.
            purchaseEvent.eventItems[0].revenue = purchaseEvent.revenue;
            purchaseEvent.eventItems[0].quantity = 1;
            MATBinding.MeasureEvent(purchaseEvent);

            // Chartboost receives the raw integer amount as a string, and itemId fills three of
            // its parameters.
            ChartboostSDK.Chartboost.trackInAppGooglePlayPurchaseEvent(itemId, cartType, amount.ToString(), currency, itemId, itemId, receipt);
        }

        public void SetDeepLink(string url)
        {
            // A null or empty url is ignored.
            if (!string.IsNullOrEmpty(url))
            {
                MATBinding.SetDeepLink(url);
                Debug.Log("Send Deep link url to tune :" + url);
            }
        }

        public void SetPlayerId(string username, bool newUser)
        {
            Debug.Log("MAT user: " + username + " is new:" + newUser);
            MATBinding.SetUserId(username);
            // Existing users are flagged before MeasureSession, so the session is measured with
            // the flag set; new users skip the call.
            if (!newUser)
            {
                MATBinding.SetExistingUser(true);
            }
            MATBinding.MeasureSession();
        }

        public void StartWachingAd(string contentId, string placementType, string provider)
        {
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("contentId", contentId);
            eventValue.Add("placementType", placementType);
            eventValue.Add("provider", provider);
            AppsFlyer.trackRichEvent("ad_start", eventValue);

            MATBinding.MeasureEvent(new MATEvent("ad_start") { attribute1 = contentId, attribute2 = placementType, attribute3 = provider });
        }

        public void AdWatched(string contentId, string placementType, string provider, double revenue)
        {
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("contentId", contentId);
            eventValue.Add("placementType", placementType);
            eventValue.Add("provider", provider);
            // Revenue uses the current culture's number format, and the currency is fixed to USD
            // for both SDKs.
            eventValue.Add("af_revenue", revenue.ToString());
            eventValue.Add("af_currency", "USD");
            AppsFlyer.trackRichEvent("ad_finish", eventValue);

            MATBinding.MeasureEvent(new MATEvent("ad_finish") { attribute1 = contentId, attribute2 = placementType, attribute3 = provider, revenue = revenue, currencyCode = "USD" });
        }
         
        public void FBConnected(string fbUserId)
        {
            FB.LogAppEvent("connect to FB");
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("userid", fbUserId);
            AppsFlyer.trackRichEvent("af_connect", eventValue);
            MATEvent connectEvent = new MATEvent("connect");
            // The Facebook user id is set on MATBinding before the connect event is measured.
            MATBinding.SetFacebookUserId(fbUserId);
            MATBinding.MeasureEvent(connectEvent);
        }

        public void FBInvite(string fbUserId, string[] ids)
        {
            string usersids = string.Empty;
            // Null or empty ids give an empty string; otherwise the ids are comma-joined, so
            // ["a","b"] becomes "a,b".
            if(ids != null && ids.Length > 0)
            {
                usersids = string.Join(",", ids);
            }

            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("usersids", usersids);
            eventValue.Add("userid", fbUserId);
            AppsFlyer.trackRichEvent("af_invite", eventValue);
            MATEvent inviteEvent = new MATEvent("invite");
            MATBinding.SetFacebookUserId(fbUserId);
            inviteEvent.attribute1 = usersids;
            MATBinding.MeasureEvent(inviteEvent);
        }
    }
}
