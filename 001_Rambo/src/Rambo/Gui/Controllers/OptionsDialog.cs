/*
 * Runs an options dialog. Init fills the audio toggles, the version and user id texts, and the
 * social buttons. It builds one language item per supported locale and subscribes to login, logout
 * and auth-save events. Dispose removes those handlers and destroys the items. The dialog switches
 * between a main block and a language block by toggling their active state, and most handlers
 * first hide the copy-id tooltip, which also closes on a touch outside it. Choosing a different
 * language asks for confirmation, stores the choice and reloads the app; choosing the current one
 * just returns to the main block.
 */
using System;
using System.Collections.Generic;
using Elravan.Auth;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Social;
using Elravan.Utils;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Locales;
using Rambo.Social;
using Rambo.Social.SocialButtonClickHandlers;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers {
    public class OptionsDialog : GuiController {

        [SerializeField] LanguageItem _languageItemPrefab = null;
        [SerializeField] Text _versionText = null;
        [SerializeField] Text _facebookStatusText = null;
        [SerializeField] Text _socialStatusText = null;
        [SerializeField] Text _curLanguageText = null;
        [SerializeField] Text _userIdText = null;
        [SerializeField] FacebookButton _facebookButton = null;
        [SerializeField] ColoredButton _socialButton = null;
        [SerializeField] Image _languageImage = null;
        [SerializeField] Image _socialButtonIcon = null;
        [SerializeField] Toggle _soundToggle = null;
        [SerializeField] Toggle _musicToggle = null;
        [SerializeField] RectTransform _copyIdTooltip = null;
        [SerializeField] RectTransform _mainBlock = null;
        [SerializeField] RectTransform _languageBlock = null;
        [SerializeField] Sprite _gameServiceIcon = null;
        [SerializeField] Sprite _gameCenterIcon = null;

        [SerializeField] int _languagesInRow = default(int);
        [SerializeField] Vector2 _languageStartPos = default(Vector2);
        [SerializeField] Vector2 _languageOffset = default(Vector2);

        /// <summary>
        /// Read once in Init; the social button's icon, label and link status all follow this
        /// platform.
        /// </summary>
        SocialPlatform _curPlatform;

        /// <summary>
        /// Stays null until InitLanguageBlock runs, which is why Dispose checks it before use.
        /// </summary>
        List<LanguageItem> _languageItems = null;
        TouchOutsideHandler _touchOutsideHandler = null;

        public void Init() {
            // Login and logout both rebuild the social button, and saved auth data refreshes the
            // linked labels; Dispose removes these same three handlers.
            SocialManager.Instance.LoggedIn += OnLoginChanged;
            SocialManager.Instance.LoggedOut += OnLoginChanged;
            _authManager.AuthDataSaved += UpdateLinkedStatus;

            // Each toggle shows the inverse of a mute flag: tag 1 backs the sound toggle and tag 2
            // the music toggle, matching OnSoundChange and OnMusicChange.
            _soundToggle.isOn = !Elravan.Audio.AudioSystem.Instance.IsMuteByTags(1);
            _musicToggle.isOn = !Elravan.Audio.AudioSystem.Instance.IsMuteByTags(2);
            _versionText.text = Configuration.Config.Instance.Version + " (" + Configuration.Config.Instance.DefsVersion + ")";
            _userIdText.text = _logic.Data.self.userId;

            // Must be set before InitSocialButtons, which reads it to pick the icon, the label and
            // the link code.
            _curPlatform = SocialManager.CurSocialPlatform();

            // The dialog always opens on the main block with the tooltip hidden.
            _copyIdTooltip.gameObject.SetActive(false);
            _languageBlock.gameObject.SetActive(false);
            _mainBlock.gameObject.SetActive(true);

            _facebookButton.InitConnected(_logic, new SimpleLoginHandler(_guiManager, SocialPlatform.Facebook, HideTooltip));
            InitSocialButtons();

            InitLanguageBlock();

            // The flag sprite is looked up as "Icon" plus the current locale name and assigned in
            // the callback, whenever the asset is delivered.
            Elravan.Common.Resources.IResource<Sprite> iconResource = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>("Icon" + Locale.Current.Name);
            iconResource.GetAsset(delegate (Sprite icon) {
                _languageImage.sprite = icon;
            });

            // The handler sits on the tooltip itself, and the tooltip is added as a host so that
            // touches inside it are not treated as outside clicks.
            _touchOutsideHandler = _copyIdTooltip.gameObject.AddComponent<TouchOutsideHandler>();
            _touchOutsideHandler.OnPointerOutsideClick += OnTooltipOutsideClick;
            _touchOutsideHandler.AddHost(_copyIdTooltip.gameObject);

            // Right-to-left native names pass through ArabicSupportFixer before display; other
            // names are shown unchanged.
            _curLanguageText.text = Locale.Current.RTL ? new ArabicSupportFixer().Fix(Locale.Current.Native) : Locale.Current.Native;
        }

        public override void Dispose() {
            base.Dispose();

            _facebookButton.Dispose();

            // Without these removals, the singleton's events would keep calling into this disposed
            // dialog.
            SocialManager.Instance.LoggedIn -= OnLoginChanged;
            SocialManager.Instance.LoggedOut -= OnLoginChanged;
            _authManager.AuthDataSaved -= UpdateLinkedStatus;

            if (_languageItems != null) {
                // Each item is unsubscribed before its GameObject is destroyed, then the list is
                // emptied.
                foreach (LanguageItem item in _languageItems) {
                    item.OnSelectLanguage -= OnSelectLanguage;
                    UnityEngine.Object.Destroy(item.gameObject);
                }
                _languageItems.Clear();
            }

            if (_touchOutsideHandler != null) {
                _touchOutsideHandler.OnPointerOutsideClick -= OnTooltipOutsideClick;
            }
        }

        public void OnClose() {
            HideTooltip();
            _guiManager.Close(this);
        }

        void HideTooltip() {
            if (_copyIdTooltip.gameObject.activeSelf) {
                _copyIdTooltip.gameObject.SetActive(false);
            }
        }

        public void OnSoundChange() {
            HideTooltip();
            // The toggle is on when sound plays, so its negation is the mute flag; the third
            // argument is true here and false for music.
            Elravan.Audio.AudioSystem.Instance.MuteSoundByTags(1, !_soundToggle.isOn, true);
        }

        public void OnMusicChange() {
            HideTooltip();
            Elravan.Audio.AudioSystem.Instance.MuteSoundByTags(2, !_musicToggle.isOn, false);
        }

        public void OnFaqButton() {
            HideTooltip();
            Helpshift.HelpshiftSdk.getInstance().showFAQSection(Locale.TryGet("faq_section_id"));
        }

        public void OnSupportButton() {
            HideTooltip();
            Helpshift.HelpshiftSdk.getInstance().showFAQSection(Locale.TryGet("support_section_id"));
        }

        public void OnTermsButton() {
            HideTooltip();
            Application.OpenURL(Locale.TryGet("terms_url"));
        }

        public void OnPolicyButton() {
            HideTooltip();
            Application.OpenURL(Locale.TryGet("policy_url"));
        }

        public void OnGetUserIdButton() {
            // This flips visibility instead of calling HideTooltip, so a second tap on the button
            // closes the tooltip again.
            _copyIdTooltip.gameObject.SetActive(!_copyIdTooltip.gameObject.activeSelf);
        }

        public void OnLanguageButton() {
            HideTooltip();
            _languageBlock.gameObject.SetActive(true);
            _mainBlock.gameObject.SetActive(false);
        }

        public void OnSocialButton() {
            HideTooltip();
            // A fresh handler is built on each press with no callback, unlike the Facebook
            // button's handler, which gets HideTooltip.
            new SimpleLoginHandler(_guiManager, _curPlatform, null).Handle();
        }

        public void OnCopyIdButton() {
            HideTooltip();
            _deviceInfo.CopyToClipboard(_logic.Data.self.userId);
        }

        public void OnBackButton() {
            _languageBlock.gameObject.SetActive(false);
            _mainBlock.gameObject.SetActive(true);
        }

        void OnTooltipOutsideClick(GameObject data) {
            HideTooltip();
        }

        void OnLoginChanged(SocialPlatform platform) {
            InitSocialButtons();
        }

        void InitSocialButtons() {
            // Only GooglePlay gets the game-service icon; every other platform shows the
            // game-center icon.
            _socialButtonIcon.sprite = _curPlatform != SocialPlatform.GooglePlay ? _gameCenterIcon : _gameServiceIcon;
            _socialButton.GetComponentInChildren<Text>().text = SocialManager.Instance.IsLoggedIn(_curPlatform) ? Locale.TryGet("already_connected_label") : Locale.TryGet("connect_label");
            UpdateLinkedStatus();
        }

        void UpdateLinkedStatus() {
            // A platform counts as linked when the auth data holds a non-null link for that
            // platform's code.
            bool isFacebookConnected = _authManager.AuthData.GetLink(LinkCodes.Get(Elravan.Social.SocialPlatform.Facebook)) != null;
            bool isSocialConnected = _authManager.AuthData.GetLink(LinkCodes.Get(_curPlatform)) != null;

            _facebookStatusText.text = isFacebookConnected ? Locale.TryGet("progress_linked") : Locale.TryGet("progress_not_linked");
            _socialStatusText.text = isSocialConnected ? Locale.TryGet("progress_linked") : Locale.TryGet("progress_not_linked");
        }

        void InitLanguageBlock() {
            _languageItems = new List<LanguageItem>();
            foreach (LocaleInfo info in Locale.Supported) {
                // Each item is created under the ScrollRect's content; this loop sets no position
                // itself.
                LanguageItem languageItem = _languageItemPrefab.gameObject.InstantiateInParent<LanguageItem>(_languageBlock.GetComponent<ScrollRect>().content, false);
                // The second argument marks the item whose locale name equals the current one.
                languageItem.Init(info, info.Name == Locale.Current.Name);
                languageItem.OnSelectLanguage += OnSelectLanguage;
                _languageItems.Add(languageItem);
            }
        }

        void OnSelectLanguage(LocaleInfo info) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }

            Debug.Log("OnSelectLanguage current : " + Locale.Current.Name + " target : " + info.Name);
            // Picking the language already in use skips the confirmation and simply returns to the
            // main block.
            if (info.Name != Locale.Current.Name) {
                SimpleDialog dlg = _guiManager.Show<SimpleDialog>(DisplayMode.EXCLUSIVE, true);
                dlg.InitYesNoDialog("change_language_label", "change_language_question", "reload_button_label", "cancel_button");
                // On confirmation, animations are turned off on both dialogs and this dialog
                // closes. The new shortcut is then saved before ReloadApp is called.
                dlg.OnYesCallback += delegate {
                    dlg.DisableAnimation();
                    DisableAnimation();
                    _guiManager.Close(this);
                    Preferences.Locale = info.Shortcut;
                    GameStateManager.ReloadApp(string.Format("change language from {0} to {1}", Locale.Current.Name, info.Name));
                };
            } else {
                OnBackButton();
            }
        }

        /// <summary>
        /// Computes a grid position from an item index. For example, with _languagesInRow 3 and cnt
        /// 4, column is floor(4/3) = 1. x then gains (4 - 3) * offset.x = 1 * offset.x, and y gains
        /// 1 * offset.y.
        /// </summary>
        Vector2 GetLanguageItemPos(int cnt) {
            Vector2 pos = _languageStartPos;
            // Float division followed by a floor gives the number of full rows before cnt.
            int column = Mathf.FloorToInt((float)cnt / _languagesInRow);

            pos.x += (cnt - column * _languagesInRow) * _languageOffset.x;
            pos.y += column * _languageOffset.y;

            return pos;
        }
    }
}
