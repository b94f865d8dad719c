/*
 * Adapts the MediaBrix plugin to AdProvider using two fixed plugin zones. Each content option
 * carries a "Zone" parameter such as "reward" or "rescue", matched without regard to case.
 * GetOSZoneId maps it to a plugin zone name, and AddContentOption rejects options that do not map.
 * Loading is deferred: zones are flagged in _zoneToLoad when the plugin starts or an ad closes,
 * and LateUpdate issues the plugin Load for each flagged zone. Plugin callbacks then update
 * _readyZones and report the content options for that zone as available or not.
 */
namespace Rambo.Ads
{
    using System.Collections.Generic;
    using lanvetor.rambo.defData;
    using UnityEngine;

    public class MediaBrixManager : AdProvider, MediaBrixAdEvents
    {
        private bool isResumed;

        private string AppId = "YOUR_MEDIABRIX_APP_ID";
        private string BaseURL = "http://mobile.mediabrix.com/v2/manifest";

        /// <summary>
        /// The order matters, because the ZONES_TRANSLATE values are used as indexes into this
        /// list.
        /// </summary>
        private static readonly List<string> Zones = new List<string> { "Android_Rewards" , "Android_Rescue" };
        
        /// <summary>
        /// A zone with no entry here is treated as not ready by IsAdAvailable.
        /// </summary>
        private readonly Dictionary<string, bool> _readyZones = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> _zoneToLoad = new Dictionary<string, bool>();
        /// <summary>
        /// Static, so the plugin is initialized only once per process even if the manager is
        /// created again.
        /// </summary>
        private static bool isInitated = false;

        private static readonly Dictionary<string, int> ZONES_TRANSLATE = new Dictionary<string, int>
        {
            { "reward" ,0},
            { "rescue" ,1}
        };
        
        void LateUpdate()
        {
            // The per-zone load flags are filled by ResetLoadZone, which runs alongside setting
            // the service available in OnStarted and Init.
            if (IsServiceAvailable == false)
            {
                return;
            }
            
            foreach (var zone in Zones)
            {
                if (_zoneToLoad[zone])
                {
                    // The flag is cleared before Load, so each queued zone is requested once until
                    // OnAdClosed queues it again.
                    _zoneToLoad[zone] = false;
                    MediabrixPlugin.Load(zone, new Dictionary<string, string>());
                }
            }
        }
        
        public override void Init()
        {
            base.Init();

            // The first instance passes itself as the plugin's event receiver and waits for
            // OnStarted. Later instances mark the service available and queue both zones straight
            // away.
            if (!isInitated)
            {
                MediabrixPlugin.Initialize(BaseURL, AppId, this);
            }
            else
            {
                IsServiceAvailable = true;
                ResetLoadZone();
            }
        }

        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            Debug.Log("MediaBrix Terminated");
        }

        public void Pause()
        {
            MediabrixPlugin.Pause();
        }

        public void Resume()
        {
            MediabrixPlugin.Resume();
        }

        /// <summary>
        /// Forwards the application's pause and resume to the plugin.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                print("MediabrixPlugin pause");
                MediabrixPlugin.Pause();
            }
            else
            {
                print("MediabrixPlugin resume");
                MediabrixPlugin.Resume();
            }
        }

        private void Update()
        {
            // Resumes the plugin once, on the first frame after the component starts updating.
            if (!isResumed)
            {
                MediabrixPlugin.Resume();
                print("MediabrixPlugin Resume first time");
                isResumed = true;
            }
        }

        #region MediaBrixAdEvents Members

        public void OnStarted(string statusText)
        {

            Debug.Log("Mediabrix OnStarted: " + statusText);
            IsServiceAvailable = true;
            isInitated = true;
            
            ResetLoadZone();
        }

        private void ResetLoadZone()
        {
            foreach (string zone in Zones)
            {
                _zoneToLoad[zone] = true;
            }
        }

        public override void AddContentOption(AdContentOptionDef conentOption)
        {
            // Options without a "Zone" parameter, or with one that does not map, are logged and
            // never registered.
            if (conentOption.parameters.ContainsKey("Zone") && GetOSZoneId(conentOption.parameters["Zone"]) != null)
            {
                base.AddContentOption(conentOption);
            }
            else
            {
                Debug.LogError("MediaBrix invalid placement " + conentOption.id);
            }
        }

        public void OnAdReady(string zone)
        {
            Debug.Log("Mediabrix OnAdReady in zone " + zone);
            // Callbacks with an empty zone are ignored, and no availability change is reported.
            if (string.IsNullOrEmpty(zone))
            {
                return;
            }
            
            _readyZones[zone] = true;

            var available = new List<AdContentOptionDef>();
            foreach (var pair in ContentOptions)
            {
                // For example, an option with Zone "Reward" lowercases to "reward", maps to index
                // 0, and so matches the plugin zone "Android_Rewards".
                if (GetOSZoneId(pair.Value.parameters["Zone"]) == zone)
                {
                    available.Add(pair.Value);
                }
            }

            OnAdAvailable(available, true);
        }

        public void OnAdUnavailable(string zone)
        {
            Debug.Log("Mediabrix OnAdUnavailable in zone " + zone);

            _readyZones[zone] = false;

            var available = new List<AdContentOptionDef>();
            foreach (var pair in ContentOptions)
            {
                if (GetOSZoneId(pair.Value.parameters["Zone"]) == zone)
                {
                    available.Add(pair.Value);
                }
            }

            OnAdAvailable(available, false);
        }

        public void OnAdShown(string zone)
        {
            Debug.Log("Mediabrix On Ad Show in zone :" + zone);
        }

        public void OnAdRewardConfirmation(string zone)
        {
            Debug.Log("Mediabrix OnAdRewardConfirmation in zone " + zone);
            // The reward is granted for any non-empty zone name.
            if (string.IsNullOrEmpty(zone))
            {
                Debug.LogWarning("OnAdRewardConfirmation zone == NULL");
                return;
            }
            
            OnReward();
        }

        public void OnAdClosed(string zone)
        {
            Debug.Log("Mediabrix OnAdClosed in zone " + zone);
            // After a close, the zone is marked not ready and queued so that the next LateUpdate
            // loads a new ad for it.
            _readyZones[zone] = false;
            _zoneToLoad[zone] = true;
            OnClosed();
        }
        #endregion
        public override bool IsAdAvailable(AdContentOptionDef args)
        {
            string zone_id = GetOSZoneId(args.parameters["Zone"]);
            // Requires the service to be available and the zone to have been reported ready.
            return IsServiceAvailable && _readyZones.ContainsKey(zone_id) && _readyZones[zone_id];
        }

        public override void Show(AdContentOptionDef adContent)
        {
            var zone_id = GetOSZoneId(adContent.parameters["Zone"]);
            Debug.Log("MediabRix Show " + zone_id);
            // When no ad is ready, only a log line is written: base.Show is not called and the
            // plugin shows nothing.
            if(IsAdAvailable(adContent))
            {
                base.Show(adContent);
                MediabrixPlugin.Show(zone_id);
            }
            else
            {
                Debug.Log("MediabRix Error show " + zone_id);
            }
        }

        private static string GetOSZoneId(string zone)
        {
            var zoneIndices = new Dictionary<string, int> { { "reward", 0 }, { "rescue", 1 } };
            zone = zone.ToLower();
            // Returns a plugin zone name only when the lowercased key is known and its index falls
            // inside Zones; otherwise it logs and returns null.
            if (ZONES_TRANSLATE.ContainsKey(zone) && MediaBrixManager.Zones.Count > MediaBrixManager.ZONES_TRANSLATE[zone])
            {
                return MediaBrixManager.Zones[zoneIndices[zone]];
            }
            Debug.Log("MediaBrix zone " + zone + " not found");
            return null;
        }

        public void OnAdClicked(string zone)
        {
            Debug.Log("MediaBrix onClicked zone " + zone);
        }
    }
}
