/*
 * Builds Open Graph story requests for game events and sends them through one shared gate that
 * checks Facebook login and the publish permission. Init must run first, because every public Post
 * method reads the stored default object URL and resolves its picture through the stored asset URI
 * provider. Each public method picks an action and object type, takes localized title and
 * description text, and resolves a CDN icon with fallbacks before calling PostCustomStory.
 * PostCustomStory checks login first. It then forwards the request to DoPostCustomStory when the
 * permission is held, or asks for the permission only when explicit UI data was supplied.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Social;

namespace Rambo.Social
{
    public static class FacebookOpenGraph
    {
        /// <summary>
        /// Path pattern for icon assets. The icon name fills {0}, so "level_up" becomes
        /// "facebook/level_up.jpeg" before the provider maps it to a URI.
        /// </summary>
        private const string CDN_ICON_FILENAME_TEMPLATE = "facebook/{0}.jpeg";
        private const string DEFAULT_ICON_NAME = "default";
        /// <summary>
        /// Permission checked before any story goes on to DoPostCustomStory, and requested when
        /// explicit UI data is present.
        /// </summary>
        private const string PUBLISH_PERMISSION_ID = "publish_actions";
        /// <summary>
        /// Object URL shared by every story. PostReplayStory appends query parameters to it, and
        /// the other methods pass it unchanged. It is null until Init runs.
        /// </summary>
        private static string _ogObjectDefaultUrl;
        /// <summary>
        /// Maps icon paths to CDN URIs. GetCdnIconNameFromManifest dereferences it, so a Post
        /// method called before Init throws NullReferenceException.
        /// </summary>
        private static RawCdnAssetsUriProvider _assetsUriProvider;

        /// <summary>
        /// Must be called before any Post method, since every story reads the two stored values.
        /// </summary>
        public static void Init(string appNamespace, string ogObjectDefaultUrl, RawCdnAssetsUriProvider assetsUriProvider)
        {
            _ogObjectDefaultUrl = ogObjectDefaultUrl;
            _assetsUriProvider = assetsUriProvider;
        }

        /// <summary>
        /// Returns silently when the player is not logged in to Facebook, and no callback fires in
        /// that case. With the publish permission it forwards every argument unchanged. Without the
        /// permission it asks for it only when explicitData is non-null; otherwise it returns
        /// without calling onPostingStateChanged.
        /// </summary>
        private static void PostCustomStory(
                string actionType,
                string objectType,
                string objectUrl,
                string objectTitle,
                string objectDescription,
                string objectImageUrl,
                ExplicitData explicitData = null,
                Dictionary<string, string> additionalObjectParams = null,
                Dictionary<string, string> additionalActionParams = null,
                Action<PostingState> onPostingStateChanged = null)
        {
            if (Elravan.Social.SocialManager.Instance.IsLoggedIn(Elravan.Social.SocialPlatform.FACEBOOK) == false)
            {
                // do not spam user with FB login requests to often
                return;
            }

            if (Elravan.Social.SocialManager.Instance.CheckPermission(Elravan.Social.SocialPlatform.FACEBOOK, PUBLISH_PERMISSION_ID))
            {
                DoPostCustomStory(actionType, objectType, objectUrl, objectTitle, objectDescription, objectImageUrl,
                    explicitData, additionalObjectParams, additionalActionParams, onPostingStateChanged);
            }
            else if (explicitData != null) 
            {
                // Due to FB policy non-user initialised permissions request should be performed by explicit UI only.
                Elravan.Social.SocialManager.Instance.RequestPermission(
                    Elravan.Social.SocialPlatform.FACEBOOK,
                    PUBLISH_PERMISSION_ID,
                    allowed =>
                    {
                        // Runs after the permission request completes. On consent, the same
                        // arguments are forwarded as if the permission had been held. On refusal,
                        // the caller learns of it through FailedNoPermissionGranted, provided it
                        // passed a callback.
                        if (allowed == true)
                        {
                            DoPostCustomStory(actionType, objectType, objectUrl, objectTitle, objectDescription, objectImageUrl,
                                explicitData, additionalObjectParams, additionalActionParams, onPostingStateChanged);
                        }
                        else
                        {
                            UnityEngine.Debug.Log("FB. User didn't allow publish_actions permission");
                            if (onPostingStateChanged != null)
                            {
                                onPostingStateChanged(PostingState.FailedNoPermissionGranted);
                            }
                        }
                    }
                );
            }
        }

        private static void DoPostCustomStory(
                string actionType,
                string objectType,
                string objectUrl,
                string objectTitle,
                string objectDescription,
                string objectImageUrl,
                ExplicitData explicitData = null,
                Dictionary<string, string> additionalObjectParams = null,
                Dictionary<string, string> additionalActionParams = null,
                Action<PostingState> onPostingStateChanged = null)
        {
        }

        //********************************************************************************************************************************//

        public static void PostDailyQuestStory(string dailyQuestName)
        {
            // The quest name becomes the object title and the localized text becomes its
            // description. The icon falls back to the default name when the provider has no
            // daily_quest asset.
            var objTitle = Locale.TryGet("open_graph_story_daily_quest");
            var iconName = GetCdnIconName("daily_quest", DEFAULT_ICON_NAME);            
            PostCustomStory("complete", "quest", _ogObjectDefaultUrl, dailyQuestName, objTitle, iconName, null, null, null);
        }

        /// <summary>
        /// Posts a custom arrcademy research story.
        /// </summary>
        /// <param name="upgradeName">The name of the upgrade - {0}.</param>
        public static void PostAcademyResearchStory(string upgradeName,string defId)
        {
            var objTitle = Locale.TryGet("open_graph_story_academy_research");
            // defId prefixes the icon name, so defId "tank" looks up
            // "facebook/tank_academy_research.jpeg" first.
            var iconName = GetCdnIconName(defId+"_academy_research", DEFAULT_ICON_NAME);
            PostCustomStory("research", "technology", _ogObjectDefaultUrl, upgradeName, objTitle, iconName, null, null, null);
        }

        /// <summary>
        /// Posts a custom ability unlock story.
        /// </summary>
        /// <param name="abilityName">The name of the ability - {0}.</param>
        /// <param name="objectName">The name of the object associated to the ability - {1}.</param>
        public static void PostAbilityUnlockStory(string abilityName, string objectName,string defId)
        {
            // Here the ability name also goes to Locale.TryGet along with the key, in addition to
            // being the object title.
            var objTitle = Locale.TryGet("open_graph_story_ability_unlock", abilityName);
            var iconName = GetCdnIconName(defId+"_ability_unlocked", DEFAULT_ICON_NAME);
            PostCustomStory("unlock", "ability", _ogObjectDefaultUrl, abilityName, objTitle, iconName, null, null, null);
        }              

        public static void PostUnitUnlockStory(string unitName, string defId)
        {
            var objTitle = Locale.TryGet("open_graph_story_unit_unlock", unitName);
            var iconName = GetCdnIconName(defId+"_unit_unlocked", DEFAULT_ICON_NAME);            
            PostCustomStory("unlock", "new_troops", _ogObjectDefaultUrl, unitName, objTitle, iconName, null, null, null);
        }

        public static void PostConstructBuildingStory(string buildingName)
        {
            var objTitle = Locale.TryGet("open_graph_story_construct_building");
            var iconName = GetCdnIconName("item_built", DEFAULT_ICON_NAME);
            PostCustomStory("construct", "building", _ogObjectDefaultUrl, buildingName, objTitle, iconName, null, null, null);
        }

        public static void PostUpgradeBuildingStory(string buildingName, int level)
        {
            // The building name and the level both go to the localized text, and the building name
            // also stays the object title.
            var objTitle = Locale.TryGet("open_graph_story_upgrade_building", buildingName, level);
            var iconName = GetCdnIconName("item_upgrade", DEFAULT_ICON_NAME);
            PostCustomStory("upgrade", "building", _ogObjectDefaultUrl, buildingName, objTitle, iconName, null, null, null);
        }

        public static void PostUpgradeHeadquartersStory(int level)
        {
            var objTitle = Locale.TryGet("open_graph_story_upgrade_hq", level);
            var iconName = GetCdnIconName("hq_upgrade", DEFAULT_ICON_NAME);
            // The object title is the localized headquarters name rather than a caller-supplied
            // building name.
            PostCustomStory("upgrade", "building", _ogObjectDefaultUrl, Locale.TryGet("headquarters_name"), objTitle, iconName, null, null, null);
        }

        public static void PostLevelUpStory(int level)
        {
            var objTitle = Locale.TryGet("open_graph_story_level_up");
            var iconName = GetCdnIconName("level_up", DEFAULT_ICON_NAME);
            // The level reaches the title through the formated_level key, while the description
            // key gets no level.
            PostCustomStory("reach", "new_level", _ogObjectDefaultUrl, Locale.TryGet("formated_level", level), objTitle, iconName, null, null, null);
        }

        /// <summary>
        /// Posts a custom replay story.
        /// </summary>
        /// <param name="battleId">The battle id for which to find matching team configurations / replay</param>
        /// <param name="attackerName">The name of the attacker - {0}, if not specified, contenxt won't be displayed in post.</param>
        public static void PostReplayStory(
            string actionName, string objectName,
            string title, string desc, string iconName, string fallbackIconName, 
            string battleId, string attackerName,
            ExplicitData explicitData, string userMessage = null, Action<PostingState> onPostingStateChanged = null)
        {
            // The attacker name is UTF-8 encoded and then turned into Base64 text. For example,
            // "Al" gives bytes 41 6C and then "QWw=". A null or empty name leaves the attacker
            // parameter out entirely.
            string encodedAttacker = string.IsNullOrEmpty(attackerName) ? null : Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(attackerName));
            // With battleId "42" and attacker "Al", the URL is the default URL followed by
            // "?battleId=42&attacker=QWw=". Without an attacker it ends at the battle id.
            string url = string.Format("{0}?battleId={1}{2}", _ogObjectDefaultUrl, battleId, encodedAttacker == null ? string.Empty : string.Format("&attacker={0}", encodedAttacker));

            // Tries the caller's icon, then its fallback, then default_attack, then default. Null
            // names are skipped, so passing a null fallbackIconName is harmless.
            var iconName1 = GetCdnIconName(iconName, fallbackIconName, "default_attack", DEFAULT_ICON_NAME);

            // Action-level extras carry the user's message only when one was given. A null value
            // keeps the extra parameters absent.
            Dictionary<string, string> extra;
            if (userMessage != null)
            {
                extra = new Dictionary<string, string>();
                extra.Add("message", userMessage);
            }
            else
            {
                extra = null;
            }

            // The posted title always comes from the replay_click_to_watch_title key, whatever
            // title the caller passed.
            title = Locale.TryGet("replay_click_to_watch_title");

            PostCustomStory(actionName, objectName, url, title, desc, iconName1, explicitData, null, extra, onPostingStateChanged);
        }

        public static void PostRecruitNewMercStory(string heroDefId, ExplicitData explicitData)
        {
            var objTitle = Locale.TryGet("open_graph_story_new_merc_title");
            var objDesc = Locale.TryGet("open_graph_story_new_merc_desc");
            // The hero id with a _merc suffix names the icon. This story passes explicitData,
            // which lets PostCustomStory request the permission when it is missing.
            var iconName = GetCdnIconName(heroDefId + "_merc", DEFAULT_ICON_NAME);


            PostCustomStory("recruit", "new_mercenary", _ogObjectDefaultUrl, objTitle, objDesc, iconName, explicitData, null, null);
        }

        public static void PostFuseMercStory(string heroId, ExplicitData explicitData)
        {
            var objTitle = Locale.TryGet("open_graph_story_fuse_merc_title");
            var objDesc = Locale.TryGet("open_graph_story_fuse_merc_desc");
            var iconName = GetCdnIconName(heroId + "_merc", DEFAULT_ICON_NAME);


            PostCustomStory("increase", "mercenary_rank", _ogObjectDefaultUrl, objTitle, objDesc, iconName,
                explicitData, null, null);
        }

        public static void PostTournamentStartedStory()
        {
            // Passes null explicit data, so when the publish permission is missing this story is
            // dropped without asking for it.
            var iconName = GetCdnIconName("tournament_start", DEFAULT_ICON_NAME);
            PostCustomStory("participate_in", "tournament", _ogObjectDefaultUrl, 
                Locale.TryGet("tournament_start_og_title"),
                Locale.TryGet("tournament_og_desc_started"), 
                iconName, 
                null,
                null, 
                null);
        }

        public static void PostTournamentRewardStory(
            bool promoted, 
            int place, 
            ExplicitData explicitData)
        {
            var iconName = GetCdnIconName("tournament_end", DEFAULT_ICON_NAME);
            var objUrl = _ogObjectDefaultUrl;

            // Promotion switches the whole story. A promoted player posts "join" on "new_league";
            // otherwise the story is "complete_tourney" on "tournament". Each case has its own
            // description key, which receives the place.
            var shareObjName = promoted ? "new_league" : "tournament";
            var shareAction = promoted ? "join" : "complete_tourney";
            var messageTemplateKey = promoted ? "tournament_og_desc_promoted" : "tournament_og_desc_completed";
            PostCustomStory(
                shareAction,
                shareObjName, 
                objUrl,
                Locale.TryGet("tournament_og_title"),
                Locale.TryGet(messageTemplateKey, place), 
                iconName,
                explicitData,
                null,
                null);
        }

        //---------------------------------------------------------------------------------------------------//

        private static string GetCdnIconName(string name, params string[] fallbackNames)
        {
            // Thin wrapper that sends every icon lookup through the manifest resolution below.
            return GetCdnIconNameFromManifest(name, fallbackNames);
        }

        /// <summary>
        /// Checks the primary name first, then each non-null fallback in order, and returns the
        /// first path for which the provider gives a non-null URI. For example, name "x" with
        /// fallback "default" checks facebook/x.jpeg and then facebook/default.jpeg.
        /// </summary>
        private static string GetCdnIconNameFromManifest(string name, params string[] fallbackNames)
        {
            string path = string.Format(CDN_ICON_FILENAME_TEMPLATE, name);

            string uri = _assetsUriProvider.GetAssetUri(path);
            if (uri != null)
            {
                return uri;
            }

            foreach (var fallback in fallbackNames)
            {
                if (fallback == null) continue;

                string fallbackPath = string.Format(CDN_ICON_FILENAME_TEMPLATE, fallback);

                uri = _assetsUriProvider.GetAssetUri(fallbackPath);
                if (uri != null)
                {
                    return uri;
                }
            }

            // When nothing resolves, a fixed default image URL is returned, so callers always
            // receive a non-null string.
            return "http://cdn.gamestudio.example/files/rambo/files/facebook/default.1.jpeg";
        }


        /// <summary>
        /// Values reported through onPostingStateChanged. In the shown gate, only
        /// FailedNoPermissionGranted is ever reported, on a refused permission request.
        /// </summary>
        public enum PostingState
        {
            FailedNoPermissionGranted,
            FailedErrorOccured,
            PostedAwaitingResponse,
            Success
        };

        /// <summary>
        /// Marks a story as triggered from explicit UI. Its presence alone is what allows
        /// PostCustomStory to request the publish permission.
        /// </summary>
        public class ExplicitData
        {
            public enum UIType
            {
                win,
                battle_report,
                new_hero,
                fuse_hero,
                tournament
            }

            public enum BattleReasonType
            {
                npc,
                player,
                revenge,
                mine,
                key,
                city
            }

            public UIType UI;
            public string Reason;
            public bool SkipEvent;

            public ExplicitData()
            {
            }

            /// <summary>
            /// Formats all three fields; a null Reason appears as empty text.
            /// </summary>
            public override string ToString()
            {
                return string.Format("ExplicitData(UI={0}, Reason={1}, SkipEvent={2})",
                    UI, Reason, SkipEvent);
            }
        }
    }
}
