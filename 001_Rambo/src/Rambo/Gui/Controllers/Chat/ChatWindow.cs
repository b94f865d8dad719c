/*
 * Runs the chat window: it subscribes to the chat service in Init, shows messages for the country
 * or clan channel or a list of blocked users, and sends what the player types. Each tab handler
 * sets up the view and then rebuilds one shared container with message rows or user rows. Incoming
 * messages are added only when they belong to the selected tab's channel, and at most 30 rows are
 * kept. Update pumps the chat service every frame, and pausing the application disconnects it.
 * Authorization events switch the throbber and the send button on or off, and a "banned" error
 * shows an alert and records when the ban ends.
 */
using Elravan.Common;
using Elravan.Locale;
using Elravan.Social;
using Rambo.Chat;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Locales;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Social.SocialButtonClickHandlers;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using System;
using System.Collections;
using System.Collections.Generic;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    public class ChatWindow : GuiController
    {
        /// <summary>
        /// Limit on message rows in the container. FillMessages passes it to GetFilteredMessages,
        /// and live messages drop the oldest row before adding a new one once the limit is reached.
        /// </summary>
        private const int _maxMessageCount = 30;

        [SerializeField] private DialogTabsManager _tabsManager;
        [SerializeField] private Text _title;
        [SerializeField] private Button _facebookButtonSmall;
        [SerializeField] private Button _socialButtonSmall;

        [SerializeField] private InputField _sendMessageText;

        [SerializeField] private GameObject _messagePrefab;
        [SerializeField] private GameObject _userPrefab;
        [SerializeField] private GameObject _container;

        [SerializeField] private CarouselVerticalScroller _scrollRect;
        [SerializeField] private VerticalLayoutGroup _layout;
        [SerializeField] private CanvasGroup _layoutCanvasGroup;

        [SerializeField] private RectTransform _messagesBlock;
        [SerializeField] private RectTransform _inputBlock;

        [SerializeField] private Counter _clanNewMessagesCounter;
        [SerializeField] private GameObject _throbber;
        [SerializeField] private Button _sendButton;

        [SerializeField] private ButtonHelpTooltip _clanDisabledTooltip;

        [SerializeField] private SpritesMap _spritesMap;

        /// <summary>
        /// Message rows and user rows share _container but are tracked in separate lists, so Clear
        /// can destroy both kinds whatever view was shown before.
        /// </summary>
        private readonly List<ChatWindowMessage> _messages = new List<ChatWindowMessage>();
        private readonly List<ChatWindowUser> _users = new List<ChatWindowUser>();

        private SocialPlatform _curPlatform;
        /// <summary>
        /// Captured in Init so the blocked-users view can enlarge the block by the input block's
        /// height and the message views can restore it.
        /// </summary>
        private Vector2 _originalMessagesBlockSize;

        /// <summary>
        /// Index of the last tab that was shown. OnClanSelected uses it to jump back when the
        /// player has no clan.
        /// </summary>
        private int _prevSelectedTab;

        /// <summary>
        /// Called after the window is shown, including when the clan info dialog reopens chat. The
        /// five subscriptions made here are removed in OnDestroy.
        /// </summary>
        public void Init()
        {
            _dataCenter.Chat.OnMessageRecieved += ChatOnMessageRecieved;
            _dataCenter.Chat.OnNewMessagesCountChanged += UpdateCounters;
            _dataCenter.Chat.OnAuthComplete += ChatOnAuthComplete;
            _dataCenter.Chat.OnDisconnected += ChatOnOnDisconnected;
            _dataCenter.Chat.OnError += ChatOnError;

            _curPlatform = SocialManager.CurSocialPlatform();
            // The small social button uses sprite key "ggs" only for Google Play Games and "gc"
            // for any other platform.
            _socialButtonSmall.image.sprite = _spritesMap.GetSprite(_curPlatform != SocialPlatform.GOOGLEPLAYGAMES ? "gc" : "ggs");

            _originalMessagesBlockSize = _messagesBlock.sizeDelta;

            _layoutCanvasGroup = _layout.gameObject.GetComponent<CanvasGroup>();

            // The "join the alliance" tooltip is enabled only when the player has no clan. Its
            // single button runs OnShowClanWindow.
            bool isClanAvaliable = _logic.Clan != null;
            _clanDisabledTooltip.enabled = !isClanAvaliable;
            if (_clanDisabledTooltip.enabled)
            {
                var tooltipButtons = new List<ButtonCallbackEntry>();
                tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("goto_button"), OnShowClanWindow));
                _clanDisabledTooltip.OnTooltipCreated += delegate(HelpTooltip tooltip) 
                { tooltip.GetTooltipBehaviour<HelpTooltipButton>().Init(Locale.TryGet("chat_join_the_alliance_tooltip"), tooltipButtons); };
            }
            
            InitSocialButtons();

            // Opens on the clan tab when a clan exists, otherwise on the country tab.
            _tabsManager.Init(GetTabIndex(isClanAvaliable ? ChatChannel.Clan : ChatChannel.Country));
            UpdateCounters();
            UpdateAuthStatus();
        }

        /// <summary>
        /// Linear search over the tabs, treating each as a ChatTab. Falls back to index 0 when no
        /// tab has the channel.
        /// </summary>
        private int GetTabIndex(ChatChannel channel)
        {
            for (int i = 0; i < _tabsManager.Tabs.Length; i++)
            {
                if (((ChatTab) _tabsManager.Tabs[i]).Channel == channel)
                {
                    return i;
                }
            }
            return 0;
        }

        private void OnDestroy()
        {
            _dataCenter.Chat.OnMessageRecieved -= ChatOnMessageRecieved;
            _dataCenter.Chat.OnNewMessagesCountChanged -= UpdateCounters;
            _dataCenter.Chat.OnAuthComplete -= ChatOnAuthComplete;
            _dataCenter.Chat.OnDisconnected -= ChatOnOnDisconnected;
            _dataCenter.Chat.OnError -= ChatOnError;
        }

        /// <summary>
        /// Re-initialises the tabs manager on the current index. Rows call it after a block, an
        /// unblock or a member removal.
        /// </summary>
        public void UpdateTab()
        {
            _tabsManager.Init(_tabsManager.SelectedTab);
        }

        /// <summary>
        /// The chat service is only pumped while this window exists and is active.
        /// </summary>
        private void Update()
        {
            _dataCenter.Chat.Update();
        }

        /// <summary>
        /// Only pausing is handled here. Resuming does not reconnect from this class.
        /// </summary>
        private void OnApplicationPause(bool pausedState)
        {
            if (pausedState)
            {
                _dataCenter.Chat.Disconnect();
            }
        }

        /// <summary>
        /// CurrentChannel is set before FillMessages because each ChatWindowMessage reads it in
        /// CreateButtons to choose its tooltip actions.
        /// </summary>
        [EventHandler]
        private void OnCountrySelected()
        {
            _dataCenter.Chat.CurrentChannel = ChatChannel.Country;
            _title.text = Locale.TryGet("chat_title_country").ToUpper();
            FillMessages(_dataCenter.Chat.CurrentChannel);
            SetChannelViewed(_dataCenter.Chat.CurrentChannel);

            _prevSelectedTab = _tabsManager.SelectedTab;
        }
        
        [EventHandler]
        private void OnClanSelected()
        {
            // Without a clan the tab manager is sent back to the previous tab, so the clan tab
            // never stays selected.
            if (_logic.Clan == null)
            {
                _tabsManager.OnTabSelected(_tabsManager.Tabs[_prevSelectedTab].gameObject);
                return;
            }

            _dataCenter.Chat.CurrentChannel = ChatChannel.Clan;
            _title.text = Locale.TryGet("chat_title_clan");
            FillMessages(_dataCenter.Chat.CurrentChannel);
            SetChannelViewed(_dataCenter.Chat.CurrentChannel);

            _prevSelectedTab = _tabsManager.SelectedTab;
        }
        
        /// <summary>
        /// The blocked-users view leaves CurrentChannel unchanged and fills the container with user
        /// rows instead of messages.
        /// </summary>
        [EventHandler]
        private void OnBlockedSelected()
        {
            _title.text = Locale.TryGet("chat_title_blocked_users").ToUpper();
            FillBlockedUsers();

            _prevSelectedTab = _tabsManager.SelectedTab;
        }

        private void SetChannelViewed(ChatChannel channel)
        {
            _dataCenter.Chat.SetChannelViewed(channel);
        }

        /// <summary>
        /// Only the clan channel has a new-message counter in this window.
        /// </summary>
        private void UpdateCounters()
        {
            _clanNewMessagesCounter.SetValue(_dataCenter.Chat.NewMessagesCount(ChatChannel.Clan));
        }

        /// <summary>
        /// While not authorized the throbber spins and sending is disabled. Both change again on
        /// auth-complete and disconnect events.
        /// </summary>
        private void UpdateAuthStatus()
        {
            _throbber.SetActive(!_dataCenter.Chat.IsAuthorized);
            _sendButton.interactable = _dataCenter.Chat.IsAuthorized;
        }

        /// <summary>
        /// Greys out each small login button whose platform is not logged in. The buttons still
        /// respond to clicks.
        /// </summary>
        private void InitSocialButtons()
        {
            if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.FACEBOOK))
            {
                GuiEffect.GrayEffect(_facebookButtonSmall.gameObject);
            }
            else
            {
                GuiEffect.Reset(_facebookButtonSmall.gameObject);
            }
            if (!SocialManager.Instance.IsLoggedIn(_curPlatform))
            {
                GuiEffect.GrayEffect(_socialButtonSmall.gameObject);
            }
            else
            {
                GuiEffect.Reset(_socialButtonSmall.gameObject);
            }
        }

        public void OnFacebookSmallButton()
        {
            new SimpleLoginHandler(_guiManager, SocialPlatform.FACEBOOK, null).Handle();
        }

        public void OnSocialSmallButton()
        {
            new SimpleLoginHandler(_guiManager, _curPlatform, null).Handle();
        }

        /// <summary>
        /// Strips surrogate symbols from the typed text. It writes back only when something was
        /// removed, so the change event raised by that assignment returns at the comparison.
        /// </summary>
        public void OnValueChanged()
        {
            string newString = Utils.Utils.StripSurrogateSymbols(_sendMessageText.text);
            if (String.Equals(newString, _sendMessageText.text))
            {
                return;
            }

            _sendMessageText.text = newString;
        }

        /// <summary>
        /// Input that is empty after trimming is ignored. The target is the selected tab's channel.
        /// </summary>
        public void OnSend()
        {
            string text = _sendMessageText.text.Trim();
            if (String.IsNullOrEmpty(text))
            {
                return;
            }

            _dataCenter.Chat.Send(text, ((ChatTab) _tabsManager.Tabs[_tabsManager.SelectedTab]).Channel);

            _sendMessageText.text = String.Empty;
            // After the field is cleared, the RTL input helper on the same object is reset as
            // well.
            _sendMessageText.GetComponent<RtlInputFixer>().Reset();
        }

        /// <summary>
        /// Drops messages for other channels and messages the chat service reports as blocked. With
        /// 30 rows present, 30 + 1 &gt; 30 removes the oldest before adding, so the count stays at
        /// 30. The scroll is not forced, so a player reading older messages is not moved.
        /// </summary>
        private void ChatOnMessageRecieved(ChatChannel chatChannel, ChatMessage chatMessage)
        {
            if (((ChatTab)_tabsManager.Tabs[_tabsManager.SelectedTab]).Channel != chatChannel)
            {
                return;
            }
            if (_dataCenter.Chat.IsMessageBlocked(chatChannel, chatMessage))
            {
                return;
            }
            if (_messages.Count + 1 > _maxMessageCount)
            {
                RemoveFirstMessage();
            }
            AddMessage(chatMessage);
            StartCoroutine(ScrollContentDown());
            SetChannelViewed(_dataCenter.Chat.CurrentChannel);
        }

        /// <summary>
        /// Restores the input block and the original size that FillBlockedUsers changes, then loads
        /// up to 30 filtered messages.
        /// </summary>
        private void FillMessages(ChatChannel chatChannel)
        {
            Clear();
            _inputBlock.gameObject.SetActive(true);
            _messagesBlock.sizeDelta = _originalMessagesBlockSize;
            AddMessages(_dataCenter.Chat.GetFilteredMessages(chatChannel, _maxMessageCount));
            // Hidden and forced: after a full refill the content is hidden until layout
            // settles. It then always jumps to the bottom.
            StartCoroutine(ScrollContentDown(true, true));
        }

        private void AddMessages(List<ChatMessage> messages)
        {
            foreach (var message in messages)
            {
                AddMessage(message);
            }
        }

        /// <summary>
        /// Rows are appended in arrival order, so _messages[0] is always the oldest row and the one
        /// RemoveFirstMessage drops.
        /// </summary>
        private void AddMessage(ChatMessage message)
        {
            var chatWindowMessage = _messagePrefab.InstantiateInParent<ChatWindowMessage>(_container.transform, false);
            chatWindowMessage.Init(this, message, _logic, _dataCenter, _guiManager);
            _messages.Add(chatWindowMessage);
        }

        private void RemoveFirstMessage()
        {
            ChatWindowMessage chatWindowMessage = _messages[0];
            _messages.RemoveAt(0);
            Destroy(chatWindowMessage.gameObject);
        }

        private void RemoveAllMessages()
        {
            foreach (var message in _messages)
            {
                Destroy(message.gameObject);
            }
            _messages.Clear();
        }

        /// <summary>
        /// Waits two end-of-frame points so the layout group has sized the new rows before heights
        /// are read.
        /// </summary>
        private IEnumerator ScrollContentDown(bool hide = false, bool force = false)
        {
            if (hide)
            {
                _layoutCanvasGroup.alpha = 0;                
            }

            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            if (hide)
            {
                _layoutCanvasGroup.alpha = 1;
            }

            // Acts only when the content is taller than the viewport. It snaps to the bottom when
            // the player is already within 1.5 viewports of the end, or when forced. Example:
            // content 1000 and viewport 400 give a threshold of 400, so y = 450 snaps to 1000 −
            // 400 + bottom padding (10 gives 610), while y = 300 stays put.
            var viewportHeight = ((RectTransform)_scrollRect.transform).rect.height;
            if (_scrollRect.Content.rect.height > viewportHeight)
            {
                var curPos = _scrollRect.Content.anchoredPosition;
                if (curPos.y > _scrollRect.Content.rect.height - viewportHeight * 1.5f || force)
                {
                    float pos = _scrollRect.Content.rect.height - viewportHeight + _layout.padding.bottom;
                    // Clamped to zero as a guard when the computed position is negative.
                    if (pos < 0) pos = 0;
                    _scrollRect.Content.anchoredPosition = new Vector2(_scrollRect.Content.anchoredPosition.x, pos);
                    _scrollRect.StopMovement();
                }
            }
        }

        private void Clear()
        {
            RemoveAllMessages();
            RemoveAllUsers();
        }

        /// <summary>
        /// Hides the input block and adds its height to the messages block. For example, 600 plus
        /// 80 gives 680, so the list fills the freed space.
        /// </summary>
        private void FillBlockedUsers()
        {
            Clear();
            _inputBlock.gameObject.SetActive(false);
            _messagesBlock.sizeDelta = new Vector2(_originalMessagesBlockSize.x, _originalMessagesBlockSize.y + _inputBlock.sizeDelta.y);
            AddUsers(_dataCenter.Chat.GetBlockedUsers());
        }

        private void AddUsers(List<ChatUser> users)
        {
            foreach (var user in users)
            {
                AddUser(user);
            }
        }

        private void AddUser(ChatUser user)
        {
            var chatWindowUser = _userPrefab.InstantiateInParent<ChatWindowUser>(_container.transform, false);
            chatWindowUser.Init(this, user, _logic, _dataCenter, _guiManager);
            _users.Add(chatWindowUser);
        }

        private void RemoveAllUsers()
        {
            foreach (var user in _users)
            {
                Destroy(user.gameObject);
            }
            _users.Clear();
        }

        private void ChatOnAuthComplete()
        {
            UpdateAuthStatus();
        }

        private void ChatOnOnDisconnected()
        {
            UpdateAuthStatus();
        }

        /// <summary>
        /// Only the "banned" code is handled. The message is parsed as a duration in milliseconds,
        /// and a failed parse leaves 0. The alert is shown on every such error.
        /// </summary>
        private void ChatOnError(string code, string message)
        {
            if (code == "banned")
            {
                long durationMs = 0;
                long.TryParse(message, out durationMs);
                _guiManager.ShowAlert(string.Format(Locale.TryGet("chat_message_on_user_complaint"), Converter.MsToFormatedString(durationMs)));

                // The stored ban end is in Unix seconds, so it is multiplied by 1000 for the
                // millisecond converter. The stats event is sent only when no stored ban is still
                // running, which keeps repeated errors during one ban from resending it.
                int saveBanUntil = PlayerPrefs.GetInt("chat_ban_until", 0);
                var savedBanDate = Converter.GetDateTimeFromUnixTime(saveBanUntil * 1000L);
                if (savedBanDate < DateTime.Now.ToLocalTime())
                {
                    var e = MellanoStats.CreateEvent<ChatBanEvent>(false);
                    e.UserId = _logic.Data.self.userId;
                    // The duration is converted to whole days by integer division before rounding.
                    // For example, 36 hours (129,600,000 ms) gives 1.
                    e.Duration = Mathf.RoundToInt(durationMs / 1000 / 60 / 60 / 24);
                    MellanoStats.SendEvent(e, null);
                    savedBanDate = DateTime.Now;
                    savedBanDate = savedBanDate.AddMilliseconds(durationMs);
                    PlayerPrefs.SetInt("chat_ban_until", (int)(Converter.GetUnixTimeFromDateTime(savedBanDate) / 1000));
                }                
            }
        }

        /// <summary>
        /// Closes the chat first, then opens the clan UI on the carrier screen or the local screen,
        /// depending on the game state. Nothing opens if that screen is not found.
        /// </summary>
        private void OnShowClanWindow()
        {
            Close();
            if (GameStateManager.GameState.IsCarrier)
            {
                var screen = _guiManager.TryGet<ScreenCarrier>();
                if (screen != null)
                {
                    screen.OnClansClicked();
                }
            }
            else
            {
                var screen = _guiManager.TryGet<ScreenLocal>();
                if (screen != null)
                {
                    screen.OpenClanButton();
                }
            }
        }
    }
}
