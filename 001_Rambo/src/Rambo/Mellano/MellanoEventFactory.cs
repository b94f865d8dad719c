/*
 * Builds analytics request objects for the game and fills them with player, session and device
 * data. The constructor keeps the device info source and session start. SetData later supplies the
 * game logic, the data center and the A/B group list. Until then, events carry only device and
 * platform fields plus the "default" A/B values. CreateEvent is the main entry: it sets the ids
 * and timezone, merges game data through FillSharedLogicData unless told to skip it, then adds
 * platform, social and version details. SetSessionData and CreateUpdateRequest build session
 * statistics and profile requests from the same state.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using Elravan.Locale;
using Elravan.Native.DeviceInfo;
using Elravan.SharedLogic;
using Elravan.Social;

using Rambo.Configuration;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;

using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;

namespace Rambo.Mellano
{
    /// <summary>
    /// Helper class for fast and convient mellano event creation.
    /// </summary>
    public class MellanoEventFactory
    {
        private readonly IDeviceInfoProvider _deviceInfo = null;
        private ISharedLogic             _logic      = null;
        private DataCenter               _dataCenter = null;
        private readonly DateTime        _sessionStart;
        /// <summary>
        /// Both A/B strings stay "default" until ParseAbGroups reads a non-empty list, and they go
        /// back to "default" if parsing fails.
        /// </summary>
        private string _abTests = "default";
        private string _abGroups = "default";

        public MellanoEventFactory(IDeviceInfoProvider deviceInfo, DateTime sessionStartTime)
        {
            _deviceInfo   = deviceInfo;
            _sessionStart = sessionStartTime;
        }

        public string AbCode 
        { 
            get { return _abTests; } 
        }

        public string AbGroups 
        { 
            get { return _abGroups; } 
        }

        public string DistinctId { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// Call this before creating events that need game data; without it, FillSharedLogicData
        /// and SetSessionData return early.
        /// </summary>
        public void SetData(ISharedLogic logic, DataCenter dataCenter, string[] abGroup)
        {
            _logic      = logic;
            _dataCenter = dataCenter;
            ParseAbGroups(abGroup);
        }

        /// <summary>
        /// Each entry is split on '.', and the first two parts go into separate comma-joined lists:
        /// {"t1.a","t2.b"} gives "t1,t2" and "a,b". An entry without a '.' throws on tmp[1], and
        /// the catch resets both strings. A null or empty array keeps the current values.
        /// </summary>
        private void ParseAbGroups(string[] abGroup)
        {
            try
            {
                if (abGroup == null || abGroup.Length == 0)
                {
                    return;
                }

                List<string> ab = new List<string>();
                List<string> groups = new List<string>();

                foreach (string group in abGroup)
                {
                    string[] tmp = group.Split('.');

                    ab.Add(tmp[0]);
                    groups.Add(tmp[1]);
                }

                _abTests = string.Join(",", ab.ToArray());
                _abGroups = string.Join(",", groups.ToArray());
            }
            catch (Exception) 
            { 
                _abTests = _abGroups = "default"; 
            }
        }

        /// <summary>
        /// The 1970 epoch is built without a kind, so ToLocalTime treats it as UTC and shifts it to
        /// local time. Subtracting it from a local time then gives seconds since the Unix epoch.
        /// </summary>
        private double ConvertToTimestamp(DateTime value)
        {
            return (value - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime()).TotalSeconds;
        }

        /// <summary>
        /// Counts map cells by owner and reports their level statistics. Stored levels are
        /// zero-based, so every reported level has one added.
        /// </summary>
        public void SetSessionData(IBaseSessionDataProvider eventData)
        {
            if (_deviceInfo != null)
            {
                eventData.MemoryUsage = (int)_deviceInfo.GetUsedMemoryMb();
            }

            eventData.NpcBaseAmt  = 0;
            eventData.NpcBaseLevel = 0f;
            eventData.ObjectOccupiedAmt = 0;
            eventData.PvpBaseAmt = 0;
            eventData.PvpBaseLevel = 0f;

            // The minimums start at int.MaxValue so the first real level replaces them. If there
            // is no logic data, they stay at int.MaxValue because of the return below.
            eventData.NpcMinLevel = int.MaxValue;
            eventData.PvpMinLevel = int.MaxValue;

            float npcLevel = 0f;
            float playerLevel = 0f;

            if (_logic == null || _logic.Data == null)
            {
                return;
            }

            eventData.SectorAmt = _logic.Data.self.globalMap.openCells.Count;

            // A single cell can count as both an NPC base and a player cell, because the two
            // checks are independent.
            foreach (GlobalMapCell v in _logic.Data.self.globalMap.openCells.Values)
            {
                if (!string.IsNullOrEmpty(v.npcMapId))
                {
                    eventData.NpcBaseAmt += 1;

                    if (v.level != null)
                    {
                        if (v.level.Value > eventData.NpcMaxLevel)
                        { 
                            eventData.NpcMaxLevel = v.level.Value; 
                        }

                        if (v.level.Value < eventData.NpcMinLevel)
                        { 
                            eventData.NpcMinLevel = v.level.Value; 
                        }

                        npcLevel += v.level.Value;
                    }
                }

                if (!string.IsNullOrEmpty(v.playerId))
                {
                    // Cells held by the local player count as occupied objects, not as PvP bases,
                    // and they add nothing to the level sums.
                    if (v.playerId != _logic.Data.self.userId)
                    {
                        eventData.PvpBaseAmt += 1;

                        if (v.level != null)
                        {
                            if (v.level.Value > eventData.PvpMaxLevel)
                            {
                                eventData.PvpMaxLevel = v.level.Value;
                            }

                            if (v.level.Value < eventData.PvpMinLevel)
                            {
                                eventData.PvpMinLevel = v.level.Value;
                            }

                            playerLevel += v.level.Value;
                        }
                    }
                    else
                    {
                        eventData.ObjectOccupiedAmt += 1;
                    }
                }
            }

            // Example: NPC levels 2 and 4 give a min of 3, a max of 5 and an average of (6 / 2) +
            // 1 = 4. With no NPC bases, the min falls back to 0 instead of int.MaxValue.
            if (eventData.NpcBaseAmt > 0)
            {
                eventData.NpcMinLevel += 1;
                eventData.NpcMaxLevel += 1;
                eventData.NpcBaseLevel = (npcLevel / eventData.NpcBaseAmt) + 1;
            }
            else
            {
                eventData.NpcMinLevel = 0;
            }

            if (eventData.PvpBaseAmt > 0)
            {
                eventData.PvpMinLevel += 1;
                eventData.PvpMaxLevel += 1;
                eventData.PvpBaseLevel = (playerLevel / eventData.PvpBaseAmt) + 1;
            }
            else
            {
                eventData.PvpMinLevel = 0;
            }

            if (eventData.NpcMinLevel < 0)
            {
                eventData.NpcMinLevel = 0;
            }

            if (eventData.PvpMinLevel < 0)
            {
                eventData.PvpMinLevel = 0;
            }
        }

        /// <summary>
        /// The A/B fields are set even when no player is loaded. All other fields need logic data
        /// with a user id, and they overwrite the ids and timezone that CreateEvent set earlier.
        /// </summary>
        public void FillSharedLogicData<T>(T newEvent) where T : TrackEventRequest
        {
            newEvent.AbCode = _abTests;
            newEvent.AbGroup = _abGroups;

            if (_logic == null || _logic.Data == null || (_logic.Data.self.userId == null))
            { 
                return; 
            }

            newEvent.AppUserId      = _logic.Data.self.userId;
            newEvent.DistinctId     = _logic.Data.self.mellanoDistinctId;

            newEvent.IfTester       = _logic.Data.self.player.isAdmin == true;
            newEvent.Timezone       = _logic.Queries.GetTimeZone();
            // GetLevel turns experience into a zero-based level, so one is added. A missing exp
            // counts as 0.
            newEvent.UserLevel      = _logic.Queries.GetLevel(_logic.Data.self.player.exp != null ? _logic.Data.self.player.exp.Value : 0) + 1;
            newEvent.UserRating     = _logic.Data.self.player.rating != null ? _logic.Data.self.player.rating.Value : 0;
            newEvent.Country        = _logic.Data.self.player.region;

            // A resource missing from the player's dictionary, or from the limits dictionary
            // below, is reported as 0.
            newEvent.RealsAmt       = (_logic.Data.self.player.resources.ContainsKey("real") ? _logic.Data.self.player.resources["real"] : 0);
            newEvent.ProductAmt     = (_logic.Data.self.player.resources.ContainsKey("product") ? _logic.Data.self.player.resources["product"] : 0);
            newEvent.BucksAmt       = (_logic.Data.self.player.resources.ContainsKey("bucks") ? _logic.Data.self.player.resources["bucks"] : 0);
            newEvent.WoodAmt        = (_logic.Data.self.player.resources.ContainsKey("wood") ? _logic.Data.self.player.resources["wood"] : 0);
            newEvent.StoneAmt       = (_logic.Data.self.player.resources.ContainsKey("stone") ? _logic.Data.self.player.resources["stone"] : 0);
            newEvent.IronAmt        = (_logic.Data.self.player.resources.ContainsKey("iron") ? _logic.Data.self.player.resources["iron"] : 0);

            newEvent.ProductAmtMax  = (_logic.Data.self.resourceLimits.ContainsKey("product") ? _logic.Data.self.resourceLimits["product"] : 0);
            newEvent.BucksAmtMax    = (_logic.Data.self.resourceLimits.ContainsKey("bucks") ? _logic.Data.self.resourceLimits["bucks"] : 0);
            newEvent.WoodAmtMax     = (_logic.Data.self.resourceLimits.ContainsKey("wood") ? _logic.Data.self.resourceLimits["wood"] : 0);
            newEvent.StoneAmtMax    = (_logic.Data.self.resourceLimits.ContainsKey("stone") ? _logic.Data.self.resourceLimits["stone"] : 0);
            newEvent.IronAmtMax     = (_logic.Data.self.resourceLimits.ContainsKey("iron") ? _logic.Data.self.resourceLimits["iron"] : 0);

            newEvent.ReferrerCampaign   = _logic.Data.self.appsFlyerCampaign;
            newEvent.ReferrerSource     = _logic.Data.self.appsFlyerSource;

            // Referrer data stored in PlayerPrefs is used only when the player data has neither a
            // campaign nor a source.
            if (string.IsNullOrEmpty(newEvent.ReferrerCampaign) && string.IsNullOrEmpty(newEvent.ReferrerSource))
            {
                string campaign = null;
                string source = null;

                if (PlayerPrefs.HasKey("afCampaign"))
                {
                    campaign = PlayerPrefs.GetString("afCampaign");
                }

                if (PlayerPrefs.HasKey("afSource"))
                {
                    source = PlayerPrefs.GetString("afSource");
                }

                newEvent.ReferrerCampaign = campaign;
                newEvent.ReferrerSource = source;
            }

            newEvent.ReferrerType       = "appsflyer";
            newEvent.SessionNum         = _logic.Data.self.sessionNumber ?? 0;
            // registerDate is in milliseconds and nullable: 5000 becomes 5 seconds, and null
            // becomes 0.
            newEvent.RegDate            = (long)((_logic.Data.self.registerDate / 1000.0) ?? 0);
            newEvent.RealBuyCount       = _logic.Data.self.counterIapPurchased ?? 0;
            newEvent.RealSpent          = _logic.Data.self.moneySpentIapPurchased ?? 0;

            int level = 0;
            // If there is no headquarters entry, TryGetValue leaves level at 0, so HqLevel is 1.
            _logic.Data.self.levels.TryGetValue("headquarters", out level);
            newEvent.HqLevel            = level + 1;

            int league                  = (_logic.Data.self.tournament != null) ? _logic.Data.self.tournament.league : 0;
            newEvent.League             = league.ToString();

            newEvent.ClanId             = _logic.Data.self.clanId;
            newEvent.ClanRole           = _logic.Data.self.clanRole;
            // Reports -1 when _logic.Clan is null. Otherwise it reports the ClanManager's
            // zero-based level plus one.
            newEvent.ClanLevel          = (_logic.Clan != null) ? ((int)_dataCenter.ClanManager.GetCurrentLevel() + 1) : -1;
        }

        /// <summary>
        /// DistinctId and the device fields are always filled. Country, timezone, tester flag and
        /// registration date are filled only when logic data with a user id is present.
        /// </summary>
        public UpdateProfileRequest CreateUpdateRequest()
        {
            UpdateProfileRequest answer = new UpdateProfileRequest();
            answer.DistinctId = DistinctId;

            if (_logic != null 
                && _logic.Data != null 
                && _logic.Data.self.userId != null)
            {
                answer.Сountry = _logic.Data.self.player.region;
                answer.TimeZone = _logic.Queries.GetTimeZone();
                answer.IfTester = _logic.Data.self.player.isAdmin != null && _logic.Data.self.player.isAdmin.Value == true;
                answer.RegDate = (long)((_logic.Data.self.registerDate / 1000.0) ?? 0);
            }

            answer.Language = Locale.Current.Shortcut;
            // Every platform other than Android is reported as "ios".
            answer.DevicePlatform = (Application.platform == RuntimePlatform.Android) ? "android" : "ios";
            answer.DeviceId = SystemInfo.deviceUniqueIdentifier;
            answer.OsVersion = SystemInfo.operatingSystem;
            answer.AppVersion = Config.Instance.Version;

            return answer;
        }

        /// <summary>
        /// Pass skipLogicdata as true to build an event from the property ids and device data
        /// alone.
        /// </summary>
        public T CreateEvent<T>(bool skipLogicdata = false) where T : TrackEventRequest, new()
        {
            T answer    = new T();
            answer.DistinctId = DistinctId;
            answer.AppUserId = UserId;

            T newEvent          = answer;
            newEvent.AppUserId  = UserId;
            newEvent.DistinctId = DistinctId;
            // The sign is added only for positive hours: an offset of 3h30 gives "+03:30", and
            // zero gives "00:00". FillSharedLogicData may replace this value.
            TimeSpan timeOffset = DateTime.Now - DateTime.UtcNow;
            newEvent.Timezone   = string.Format("{2}{0:D2}:{1:D2}",
                                                       timeOffset.Hours,
                                                       timeOffset.Minutes,
                                                       (timeOffset.Hours > 0) ? "+" : string.Empty);

            if (!skipLogicdata)
            {
                FillSharedLogicData(newEvent);
            }

            newEvent.FillData(_deviceInfo);
            
            // Both timestamps use the local-time conversion of ConvertToTimestamp. LoggedAt marks
            // the session start, not the moment of the event.
            newEvent.ClientTimestamp = (long) ConvertToTimestamp(DateTime.Now);
            // The event id comes from the TalbenoEventTypeAttribute lookup on the concrete event
            // type.
            newEvent.EventId = (int) TalbenoEventTypeAttribute.GetEventId(newEvent.GetType());
            newEvent.LoggedAt   = (long) ConvertToTimestamp(_sessionStart);
            newEvent.Platform   = (Application.platform == RuntimePlatform.Android) ? "android" : "ios";
            newEvent.Social     = "guest";
            // This runs after FillSharedLogicData, so a guest's SocialId is the user id from game
            // data when that data is loaded. Facebook takes precedence over Google Play, and
            // Google Play over Game Center.
            newEvent.SocialId   = newEvent.AppUserId;
            if (SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
            {
                newEvent.Social = "fb";
                newEvent.SocialId = SocialManager.Instance.GetId(SocialPlatform.Facebook);
            }
            else if (SocialManager.Instance.IsLoggedIn(SocialPlatform.GooglePlayServices))
            {
                newEvent.Social = "gp";
                newEvent.SocialId = SocialManager.Instance.GetId(SocialPlatform.GooglePlayServices);
            }
            else if (SocialManager.Instance.IsLoggedIn(SocialPlatform.GameCenter))
            {
                newEvent.Social = "gc";
                newEvent.SocialId = SocialManager.Instance.GetId(SocialPlatform.GameCenter);
            }

            newEvent.ClientVersion = Config.Instance.Version;
            newEvent.ContentVersion = Config.Instance.ManifestVersion.ToString();

            // Only local-area reachability counts as "wi-fi". Any other state, including no
            // connection, is reported as "mobile".
            newEvent.ConnetctionType = ((Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) ? "wi-fi" : "mobile");
            newEvent.ServerVersion = Config.Instance.ServerVersion;
            newEvent.PlatformOsVersion = SystemInfo.operatingSystem;
            newEvent.DeviceModel = SystemInfo.deviceModel;
            newEvent.PlatformId = SystemInfo.deviceUniqueIdentifier;
            newEvent.ScreenHeight = Screen.height;
            newEvent.ScreenWidth = Screen.width;

            return newEvent;
        }
    }
}
