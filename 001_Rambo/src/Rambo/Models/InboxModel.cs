/*
 * Keeps the player's inbox in step with shared game data: it schedules a global tick at each
 * message's expiry, downloads each live message's icon and locale table, and reports which
 * messages may be shown now. Init must run first; it subscribes to changes in the inbox
 * collection, schedules ticks for the messages already there and starts the downloads. A message
 * is returned by GetItems only after its locale has loaded and it passes the time window, platform
 * and version checks. Expiry ticks, data changes, locale loads and marking a message as viewed all
 * end by raising OnMessagesChanged, and a finished locale load also tries to open a forced
 * message.
 */
using System;
using System.Collections.Generic;
using Elravan.Network.WebRequestBridge;
using Elravan.Network;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.SharedLogic;
using Elravan.Common;
using Rambo.Configuration;
using lanvetor.rambo.gameData;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Models
{
    public class InboxModel
	{
		public  const string    ServiceName = "inbox";

		public event Action OnMessagesChanged;
        
        private ISharedLogic _logic;
        
        private GuiManager _guiManager;
        
        /// <summary>
        /// Locale URLs whose strings were added, keyed by the raw URL from the message rather than
        /// the CDN-expanded one, because GetItems looks them up by message.localeUrl.
        /// </summary>
        private HashSet<string> _loadedLocales = new HashSet<string>();

        /// <summary>
        /// One expiry tick per message id, so a changed message replaces its tick instead of
        /// stacking a second one.
        /// </summary>
        private Dictionary<string, ITickEvent> _ticks = new Dictionary<string, ITickEvent>();

	    public InboxModel(ISharedLogic logic, GuiManager guiManager)
		{
			_logic = logic;
            _guiManager = guiManager;
		}

	    public void Init()
        {
            _logic.Data.self.inboxMessages.ItemChanged += OnInboxMessageChanged;
            //add ticks for messages
            foreach (var msg in _logic.Data.self.inboxMessages)
            {
                AddInboxTick(msg.Key, msg.Value);
            }
            
            PreloadData();
        }

        /// <summary>
        /// Any old tick for this id is disposed first, so a changed message never fires twice; a
        /// null message only clears the tick. A message with time 1000 and duration 600 gets a tick
        /// at 1600.
        /// </summary>
        private void AddInboxTick(string id, InboxMessage msg)
        {
            if (_ticks.ContainsKey(id))
            {
                _ticks[id].Dispose();
                _ticks.Remove(id);
            }
            if (msg == null)
            {
                return;
            }
            var tick = _logic.GlobalTicks.AddAt(msg.time + msg.duration, () => OnInboxMessageTick(id));
            _ticks[id] = tick;
        }
        
        public List<InboxMessage> GetItems()
        {
            List<InboxMessage> result = new List<InboxMessage>();
            var curTime = _logic.TimeProvider.GetTime();
            if (_logic.Data.self.inboxMessages != null)
            {
                foreach (var message in _logic.Data.self.inboxMessages.Values)
                {
                    // Visible only while time <= now <= time + duration: with time 1000 and
                    // duration 600 it shows from 1000 through 1600 inclusive.
                    if (message.time > curTime || message.time + message.duration < curTime)
                        continue;
                    if (!_loadedLocales.Contains(message.localeUrl))
                        continue;
                    if (!IsMessageValidForPlatform(message))
                        continue;
                    if (!IsMessageValidForVersion(message))
                        continue;
                    result.Add(message);
                }
            }         
            
            // Oldest start time first, which also decides which forced message
            // TryShowForcedMessage opens.
            result.Sort((a, b) => a.time.CompareTo(b.time));
            
            return result;
        }

        private bool IsMessageValidForPlatform(InboxMessage message)
        {
            bool valid = true;
            //empty platform means show on all platforms - do nothing
            if (!string.IsNullOrEmpty(message.platform))
            {
                // Exact, case-sensitive match against the name of Unity's RuntimePlatform value.
                valid = message.platform == Application.platform.ToString();
            }
            return valid;
        }

        private bool IsMessageValidForVersion(InboxMessage message)
        {
            bool valid = true;
            // versionStart is inclusive and versionEnd exclusive: with start "1.2", end "1.4" and
            // app version "1.4", CompareVersions("1.4", "1.4") is 0, which is not > 0, so the
            // message is hidden, while app version "1.3.9" shows it.
            if (!string.IsNullOrEmpty(message.versionStart))
            {
                valid = CompareVersions(message.versionStart, Config.Instance.Version) <= 0;
            }
            bool valid2 = true;
            if (!string.IsNullOrEmpty(message.versionEnd))
            {
                valid2 = CompareVersions(message.versionEnd, Config.Instance.Version) > 0;
            }
            return valid && valid2;
        }

        /// <summary>
        /// Rebuilds the whole filtered list on every call.
        /// </summary>
        public bool HasMessages()
        {
            return GetItems().Count > 0;
        }
        
        public void PreloadData()
        {
            LoadMessageData();
        }

        public void TryShowForcedMessage()
        {

            // A forced message opens only in a location state, outside the tutorial and when no
            // InboxWindow is open, and at most one opens per call.
            if (!GameStateManager.GameState.IsLocation)
                return;
            if (!string.IsNullOrEmpty(_logic.Data.self.tutorialStage)) 
                return;
            if (_guiManager.TryGet<InboxWindow>() != null)
                return;

            foreach(var message in GetItems())
            {
                // Any viewed value other than true counts as unviewed here and in GetNewCount.
                if (message.showForced == true && message.viewed != true)
                {
                    _guiManager.Show<InboxWindow>().Init(message.id);
                    break;
                }
            }
        }

        public int GetNewCount()
        {
            int result = 0;
            foreach (var item in GetItems())
            {
                if (item.viewed != true)
                    result += 1;
            }
            return result;
        }
        
        public void MarkInboxMessageAsViewed(InboxMessage item)
        {
            if (item.viewed != true)
            {
                // The command records the view, and listeners are told at once through
                // UpdateMessages.
                _logic.Commands.MarkInboxMessageAsViewed(item.id);
                UpdateMessages();
            }
        }

        public void UpdateMessages()
        {
            if (OnMessagesChanged != null)
            {
                OnMessagesChanged();
            }
        }
        
        private void OnInboxMessageChanged(string key, InboxMessage message)
        {
            AddInboxTick(key, message);
            UpdateMessages();
        }

        private void OnInboxMessageTick(string msgId)
        {
            // The fired tick is only dropped from the map; cleanup then deletes every expired
            // message, not just this one.
            if (_ticks.ContainsKey(msgId))
            {
                _ticks.Remove(msgId);
            }
            TryCleanOldMessages();
            UpdateMessages();
        }

        private void LoadMessageData()
        {
            // Expired messages are deleted before any download starts, so no files are fetched for
            // them.
            TryCleanOldMessages();
            
            foreach (var message in _logic.Data.self.inboxMessages.Values)
            {
                // old message
                if (message.time + message.duration < _logic.TimeProvider.GetTime())
                {
                    continue;
                }

                // icon
                LoadImage(message.iconUrl);

                // locale
                LoadLocale(message.localeUrl);
            }
        }
        
        /// <summary>
        /// Relative paths get the CDN base and a slash: "inbox/a.png" becomes CdnUrl +
        /// "/inbox/a.png"; anything containing "://" is kept as is.
        /// </summary>
        private string CreateUrl(string url)
        {
            if (!url.Contains("://"))
            {
                url = Config.Instance.CdnUrl + "/" + url;
            }
            return url;
        }

        /// <summary>
        /// With no image, the file is still downloaded but its bytes are not used; the callback, if
        /// given, runs after both success and error.
        /// </summary>
        private void LoadImage(string url, Image image = null, Action callback = null)
        {
            if (string.IsNullOrEmpty(url))
                return;
            
            url = CreateUrl(url);
            
            var webRequest = WebRequestFactory.Instance.CreateWebRequest(url);
            var loader = new RawLoader("inbox image");
            loader.Complete += requestLoader =>
            {
                if (image != null)
                {
                    // The 2x2 texture is a starting size that LoadImage replaces with the decoded
                    // image's size; the sprite covers the whole texture with its pivot at the
                    // bottom-left.
                    Texture2D tex = new Texture2D(2, 2, TextureFormat.RGBA32, false);

                    if (tex.LoadImage(requestLoader.Bytes))
                    {
                        image.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), Vector2.zero);
                        image.gameObject.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("cant load image " + url + " with error: bad data");
                    }
                }
                if(callback != null)
                    callback();
            };
            loader.Error += requestLoader =>
            {
                Debug.Log("cant load image " + url + " with error " + requestLoader.ErrorCode + " : " + requestLoader.ErrorMessage);
                if(callback != null)
                    callback();
            };
            loader.Load(webRequest);
        }

        public void TryLoadSpriteToImage(string url, Image image, Action callback = null)
        {
            LoadImage(url, image, callback);
        }
        
        private void LoadLocale(string url)
        {
            string tmpUrl = CreateUrl(url);
            
            var webRequest = WebRequestFactory.Instance.CreateWebRequest(tmpUrl);
            // The file maps a language shortcut to a key/string table; only the current language's
            // table is added.
            var loader = new JsonLoader<Dictionary<string, Dictionary<string, string>>>("inbox locale");
            loader.Complete += r =>
            {
                if (loader.Data.ContainsKey(Elravan.Locale.Locale.Current.Shortcut))
                {
                    var data = loader.Data[Elravan.Locale.Locale.Current.Shortcut];
                    Elravan.Locale.Locale.AddStrings(data);
                    
                    // Only here does the URL count as loaded, making its messages visible to
                    // GetItems; the forced-message attempt and change event follow so the UI picks
                    // them up.
                    _loadedLocales.Add(url);
                    TryShowForcedMessage();
                    UpdateMessages();
                }
                else
                {
                    Debug.LogError("cant find locale " + Elravan.Locale.Locale.Current.Shortcut + " in " + tmpUrl);
                }
            };
            loader.Error += r =>
            {
                Debug.Log("cant load locale " + tmpUrl + " with error " + r.ErrorCode + " : " + r.ErrorMessage);
            };
            loader.Load(webRequest);
        }

        public void TryCleanOldMessages()
        {
            // Iterates a copy so deletions issued through DeleteInboxMessage cannot alter the
            // collection being looped over.
            var messages = new Dictionary<string, InboxMessage>(_logic.Data.self.inboxMessages);
            bool updated = false;
            foreach (var message in messages.Values)
            {
                // Uses <= so a message ending exactly now is removed, along with the cached icon
                // and locale downloads; the change event is raised once, only if something was
                // removed.
                if (message.time + message.duration <= _logic.TimeProvider.GetTime())
                {
                    updated = true;
                    if (!string.IsNullOrEmpty(message.iconUrl))
                    {
                        WebRequestFactory.Instance.ClearCachedItem(message.iconUrl);
                    }
                    WebRequestFactory.Instance.ClearCachedItem(message.localeUrl);
                    
                    _logic.Commands.DeleteInboxMessage(message.id);
                }
            }
            if (updated)
            {
                UpdateMessages();
            }
        }
        
        /// <summary>
        /// Compares dot-separated sections as integers, treating missing or non-numeric sections as
        /// 0, and returns 1, -1 or 0. "1.10" vs "1.9" gives 1 because 10 &gt; 9; "1.2" vs "1.2.0"
        /// gives 0.
        /// </summary>
        public static int CompareVersions(string version1, string version2)
        {
            var sections1 = version1.Split('.');
            var sections2 = version2.Split('.');
            var maxCount = sections1.Length;
            if (maxCount < sections2.Length)
                maxCount = sections2.Length;

            for (var i=0; i < maxCount; ++i)
            {
                var num1 = 0;
                var num2 = 0;
                if (i < sections1.Length)
                    int.TryParse(sections1[i], out num1);
                if (i < sections2.Length)
                    int.TryParse(sections2[i], out num2);

                if (num1 > num2)
                    return 1;    
                if (num1 < num2)
                    return -1;
            }
            
            return 0;
        }
	}
}
