/*
 * Shows one leaderboard row for a player: name, level, rating, place badge, optional clan block
 * and avatar. InitEnvironment has to run before Init, because Init throws when the shared logic or
 * GUI manager is missing. Init fills the row and starts an asynchronous avatar download through a
 * RawLoader. The loader's completion and error handlers clear the loader field, and Clear and
 * OnDestroy close any download that is still pending. When the player's map can be visited, the
 * row's tooltip offers a button that runs VisitPlayer.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Rambo.Social;
using Elravan.Locale;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using Rambo;
using Rambo.Clans;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Rambo.Gui.Controllers
{
    public class TopPlayerFrame : MonoBehaviour, ICarouselItem<TopPlayerGameData>
    {
        [SerializeField]
        private Text _nameText;
        [SerializeField]
        private Text _ratingText;
        [SerializeField]
        private Text _levelText;
        [SerializeField]
        private Text _placeText;
        [SerializeField]
        private Image _iconImage;
        [SerializeField]
        private Image _placeImage;
        [SerializeField]
        private PlacementChangeItem _placeChange;
        [SerializeField]
        private Image _background;
        [SerializeField]
        private ButtonHelpTooltip _buttonHelpTooltip;
        [SerializeField]
        private GameObject _clan;
        [SerializeField]
        private ClanLogoRenderer _clanIcon;
        [SerializeField]
        private Text _clanName;
        [SerializeField]
        private Text _roleInClan;
        [SerializeField]
        private SpritesMap _spritesMap;
        [SerializeField]
        private Sprite[] _placeIcons;

        private ClansTopRequest _clansTopRequest;
        /// <summary>
        /// Set by InitEnvironment; when false, Init hides the placement-change indicator instead of
        /// filling it.
        /// </summary>
        private bool _showRatingChange;
        private TopPlayerGameData _data;

        /// <summary>
        /// Avatar download in progress, or null when none is running; the done and error handlers
        /// and StopIconLoader all reset it.
        /// </summary>
        private RawLoader _iconLoader;
        private ISharedLogic _sharedLogic;
        private GuiManager _guiManager;

        public TopPlayerGameData Data
        {
            get { return _data; }
        }

        public RectTransform Rect
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// Closes any pending avatar download and puts back the "default_player" sprite, so the
        /// frame stops showing the previous player's picture.
        /// </summary>
        public void Clear()
        {
            StopIconLoader();
            _iconImage.sprite = _spritesMap["default_player"];
        }

        public void Destroy()
        {
        }

        /// <summary>
        /// Must be called before Init; it supplies the shared logic and GUI manager that Init
        /// checks for and later uses.
        /// </summary>
        public void InitEnvironment(ISharedLogic sharedLogic, GuiManager guiManager, bool showRatingChange)
        {
            _sharedLogic = sharedLogic;
            _guiManager = guiManager;
            _showRatingChange = showRatingChange;
        }

        public void Init(TopPlayerGameData data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            if (_sharedLogic == null)
                throw new Exception("SharedLogic should be initialized before init");

            if (_guiManager == null)
                throw new Exception("GuiManager should be initialized before init");

            _data = data;

            _nameText.text = _data.PlayerData.Name;
            // The stored level is shown plus one, so a Level of 0 appears as 1 in the
            // "lvl_formatted" text.
            _levelText.text = Locale.TryGet("lvl_formatted", _data.PlayerData.Level + 1);
            _ratingText.text = _data.PlayerData.Rating.ToString();

            // A download starts only for a non-null URL; otherwise the icon keeps its current
            // sprite, which is the default after Clear.
            if (_data.PlayerData.PictureUrl != null)
            {
                var request =
                    WebRequestFactory.Instance.CreateWebRequest(_data.PlayerData.PictureUrl, RequestType.Files);
                _iconLoader = new RawLoader("icon", false);
                _iconLoader.Error += OnIconLoadError;
                _iconLoader.Complete += OnIconLoadDone;
                _iconLoader.Load(request);
            }

            // Clan
            if (!string.IsNullOrEmpty(_data.PlayerData.PlayerClanName))
            {
                _clan.SetActive(true);

                _clanName.text = _data.PlayerData.PlayerClanName;
                _roleInClan.text = _data.PlayerData.PlayerClanRole;
                _clanIcon.Init(_data.PlayerData.PlayerClanLogo, _sharedLogic, setNativeSize: true);
            }

            if (_showRatingChange)
            {
                _placeChange.Init(_data.PlayerData.TopPlacementChange,
                    showSign: false, isNew: _data.PlayerData.NewInTop);
            }
            else
            {
                _placeChange.Hide();
            }
                
            // Place is 1-based and clamped into the icon array: with 4 icons, place 1 gives index
            // 0, place 2 gives index 1, and place 10 gives the last index, 3.
            _placeImage.sprite = _placeIcons[Mathf.Clamp(_data.Place - 1, 0, _placeIcons.Length - 1)];
            _placeImage.SetNativeSize();
            _placeText.text = _data.Place.ToString();

            // For places above 3 the place number keeps its x and gets a y anchored position of
            // -1.
            if (_data.Place > 3)
            {
                _placeText.rectTransform.anchoredPosition = new Vector3(_placeText.rectTransform.anchoredPosition.x, -1);
            }

            // The background marks the signed-in user's own row by comparing the row's UserId with
            // the self userId.
            _background.sprite =
                _spritesMap[_data.PlayerData.UserId == _sharedLogic.Data.self.userId ? "self_back" : "other_back"];

            // There is nothing to visit when the player has no map, or when the map is the user's
            // own primary map or the map currently loaded, so the tooltip is turned off.
            if (string.IsNullOrEmpty(_data.PlayerData.MapId)
                || _data.PlayerData.MapId == _sharedLogic.Data.self.primaryMap
                || _data.PlayerData.MapId == _sharedLogic.Data.map.id)
            {
                _buttonHelpTooltip.enabled = false;
            }
            else
            {
                _buttonHelpTooltip.enabled = true;
                // Fills the tooltip when it is created, giving it the player's name and a single
                // localized visit button that calls VisitPlayer.
                _buttonHelpTooltip.OnTooltipCreated += tooltip =>
                {
                    HelpTooltipButton helpTooltipButton =
                        tooltip.GetTooltipBehaviour<HelpTooltipButton>();

                    string playerName = data.PlayerData.Name;
                    var buttons = new List<ButtonCallbackEntry>();
                    buttons.Add(new ButtonCallbackEntry(Locale.TryGet("visit_player_button_text"), VisitPlayer));
                    helpTooltipButton.Init(playerName, buttons, true);
                };
            }

            // The final visibility of the clan block follows whether a clan name is present.
            _clan.SetActive(!string.IsNullOrEmpty(_data.PlayerData.PlayerClanName));             
        }

        /// <summary>
        /// Releases only the clan logo renderer; the avatar loader is stopped in OnDestroy and
        /// Clear.
        /// </summary>
        public void Dispose()
        {
            _clanIcon.Dispose();
        }

        public void OnDestroy()
        {
            StopIconLoader();
        }

        /// <summary>
        /// Can be called when no download is running; in that case it only clears the field.
        /// </summary>
        private void StopIconLoader()
        {
            if (_iconLoader != null)
            {
                _iconLoader.Close();
            }
            _iconLoader = null;
        }

        private void OnIconLoadDone(RequestLoader result)
        {
            // If the image component was destroyed before the download finished, the result is
            // dropped.
            if (_iconImage == null)
            {
                return;
            }
            _iconLoader = null;

            // The 50x50 size is only initial, because LoadImage resizes the texture to the decoded
            // image; the sprite then covers the whole loaded texture with a centred pivot.
            Texture2D tex = new Texture2D(50, 50);
            tex.LoadImage(result.Bytes);
            _iconImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>
        /// On failure the current sprite stays in place and the loader is released.
        /// </summary>
        private void OnIconLoadError(RequestLoader result)
        {
            Debug.LogWarning("OnIconLoadError");
            _iconLoader = null;
        }

        private void VisitPlayer()
        {
            if (string.IsNullOrEmpty(_data.PlayerData.MapId))
            {
                return;
            }

            // First closes the tooltip and the top dialog, then opens the preview of the player's
            // map.
            _buttonHelpTooltip.Close();

            _guiManager.TryGet<TopDialog>().Close();

            GameStateManager.MapVisitPreview(_data.PlayerData.MapId);
        }
    }
}
