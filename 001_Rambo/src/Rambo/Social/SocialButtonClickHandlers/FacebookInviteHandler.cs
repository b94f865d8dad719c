/*
 * Drives a friend-invite button. A click runs the optional extra action, then opens the Facebook
 * invite dialog if the user is logged in, or starts a login otherwise. The constructor subscribes
 * to the social manager's FriendsInvited event and Dispose unsubscribes. The invite result arrives
 * as JSON; cancelled results are ignored. The recipient ids are filtered against a PlayerPrefs
 * cache of recently invited ids, so only ids missing from the cache are sent to the server through
 * InviteFbFriends. Any failure during processing shows an error dialog and clears the cache.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;
using Elravan.Social;
using JsonFx.Json;


namespace Rambo.Social.SocialButtonClickHandlers
{
    public class FacebookInviteHandler : IDisposable, ISocialButtonClickHandler
    {
        private readonly ISharedLogic _logic;
        private readonly GuiManager _guiManager;
        private readonly Action _additionalClickAction;

        public FacebookInviteHandler(ISharedLogic logic, GuiManager guiManager, Action additionalClickAction = null)
        {
            _additionalClickAction = additionalClickAction;
            _logic = logic;
            _guiManager = guiManager;

            // Removing before adding keeps this instance's handler subscribed at most once.
            SocialManager.Instance.FriendsInvited -= OnFbFriendsInvited;
            SocialManager.Instance.FriendsInvited += OnFbFriendsInvited;
        }

        public void Handle()
        {
            if (_additionalClickAction != null)
            {
                _additionalClickAction();
            }
            if (SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
            {
                SocialManager.Instance.InviteFriends(SocialPlatform.Facebook);
            }
            else
            {
                SocialManager.Instance.Login(SocialPlatform.Facebook, true);
            }
        }

        public void Dispose()
        {
            SocialManager.Instance.FriendsInvited -= OnFbFriendsInvited;
        }

        private void OnFbFriendsInvited(SocialPlatform platform, object data)
        {
            if (platform != SocialPlatform.Facebook)
            {
                // This throw sits outside the try block, so it reaches the code that raised the
                // event instead of showing the failure dialog.
                throw new Exception("Only FB invites supported");
            }

            try
            {
                // A payload that is not a string reaches the deserializer as null.
                var dataDict = JsonReader.Deserialize<Dictionary<string, object>>(data as string);
                if (dataDict == null)
                {
                    // Request was cancelled
                    return;
                }

                // The cancel flag is accepted under either capitalisation.
                if (dataDict.ContainsKey("Cancelled") && (bool)dataDict["Cancelled"] ||
                    dataDict.ContainsKey("cancelled") && (bool)dataDict["cancelled"])
                {
                    return;
                }

                // This exception is caught below, so a malformed result shows the failure dialog
                // and wipes the cache.
                if (!dataDict.ContainsKey("request") || !dataDict.ContainsKey("to"))
                {
                    throw new Exception("Error parsing FB Invite result");
                }

                string[] ids;
                // "to" arrives either as one comma-separated string or as a string array; both are
                // turned into an id array.
                if (dataDict["to"] is string) // Editor workaround (It's array on mobile)
                {
                    ids = dataDict["to"].ToString().Split(',');
                }
                else
                {
                    ids = (string[])dataDict["to"];
                }

                var timeProvider = _logic.TimeProvider;
                var time = timeProvider.GetTime();

                // The cache maps friend id to the time it was last sent; a missing key
                // deserializes the "{}" default into an empty map.
                var cachedData = JsonReader.Deserialize<Dictionary<string, long>>(UnityEngine.PlayerPrefs.GetString("invitedFriends", "{}"));

                var notExpired = new Dictionary<string, long>();

                foreach (var pair in cachedData)
                {
                    // An entry survives while its stored time plus 300000 is greater than the
                    // current time. For example, an id stored at 1000 is kept at time 250000
                    // (301000 > 250000) and dropped at time 400000.
                    if (pair.Value + 300000L > time)
                    {
                        // Not expired pairs
                        notExpired.Add(pair.Key, pair.Value);
                    }
                }

                // All ids that are not in not expired dictionary
                var sendIds = ids.Where(id => !notExpired.ContainsKey(id)).ToArray();
                // If every id is still cached, no command is sent, but the pruned cache is still
                // written back below, so expired entries leave storage.
                if (sendIds.Length > 0)
                {
                    _logic.Commands.InviteFbFriends((string)dataDict["request"], sendIds);
                    foreach (var id in sendIds)
                    {
                        notExpired.Add(id, time);
                    }
                }
                UnityEngine.PlayerPrefs.SetString("invitedFriends", JsonWriter.Serialize(notExpired));
                UnityEngine.PlayerPrefs.Save();
            }
            catch (Exception)
            {
                var infoDialog = _guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.DialogBoard, true);
                infoDialog.InitOkDialog("invite_friends_failed_title", "invite_friends_failed_text", "ok_button");
                // Clearing the cache means the next successful invite resends to every selected
                // id.
                UnityEngine.PlayerPrefs.DeleteKey("invitedFriends");
            }
        }
    }
}
