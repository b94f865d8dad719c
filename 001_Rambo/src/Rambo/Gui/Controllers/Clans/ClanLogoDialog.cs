/*
 * Lets the player edit a clan logo made of four parts: front sprite, front color, back sprite and
 * back color, each held as an index into the clan defs. Each selector reports a chosen value. Its
 * handler looks up that value's index in the matching defs array and builds a new ClanLogo,
 * copying the other three indices from the current one, and the Logo setter then redraws the
 * preview. The update button is enabled only while the edited logo differs from the one passed to
 * Init, and confirming raises Done with the edited logo before closing.
 */
using Rambo.Clans;
using Rambo.Gui.Controllers.Elements;
using System;
using System.Linq;
using Elravan.Locale;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanLogoDialog : GuiController
    {
        #region Inspector

        [SerializeField] private StretchedTitle _title;

        [SerializeField] private Button _button;

        [SerializeField] private Text _buttonLabel;

        [SerializeField] private LogoPartSpriteSelector _frontSelector;

        [SerializeField] private LogoPartColorSelector _frontColorSelector;

        [SerializeField] private LogoPartSpriteSelector _backSelector;

        [SerializeField] private LogoPartColorSelector _backColorSelector;

        [SerializeField] private ClanLogoRenderer _logoRenderer;

        #endregion Inspector

        private ClanLogo _logo;

        private ClanLogo _origLogo;

        public event Action<ClanLogo> Done;

        /// <summary>
        /// Write-only, so every change to the edited logo also redraws the preview from the clan
        /// defs.
        /// </summary>
        private ClanLogo Logo
        {
            set
            {
                _logo = value;
                _logoRenderer.Init(_logo, _logic.Defs.clan);
            }
        }

        public void Init(ClanLogo logo)
        {
            _title.SetText(Locale.TryGet("clans_logo_title"), true);
            _buttonLabel.text = Locale.TryGet("update_button");
            // Both fields start with the same logo, so the button starts disabled until a part
            // changes.
            Logo = _origLogo = logo;
            _frontSelector.Init(Locale.TryGet("clan_logo_front"), _logic.Defs.clan.fronts.ToList(), _logo.FrontIndex);
            _frontSelector.Select += OnFrontSelected;
            _frontColorSelector.Init(Locale.TryGet("clan_logo_frontcolor"), _logic.Defs.clan.frontColors.ToList(), _logo.FrontColorIndex);
            _frontColorSelector.Select += OnFrontColorSelected;
            _backSelector.Init(Locale.TryGet("clan_logo_back"), _logic.Defs.clan.backs.ToList(), _logo.BackIndex);
            _backSelector.Select += OnBackSelected;
            _backColorSelector.Init(Locale.TryGet("clan_logo_backcolor"), _logic.Defs.clan.backColors.ToList(), _logo.BackColorIndex);
            _backColorSelector.Select += OnBackColorSelected;

            UpdateButton();
        }

        public void OnDoneClicked()
        {
            // Done runs before Close, so listeners get the logo while the dialog is still open.
            if (Done != null)
                Done(_logo);

            Close();
        }

        private void OnFrontSelected(string sprite)
        {
            // A sprite missing from the array gives IndexOf -1, which the byte cast turns into
            // 255.
            var spriteIndex = (byte) Array.IndexOf(_logic.Defs.clan.fronts, sprite);
            Logo = new ClanLogo(spriteIndex, _logo.FrontColorIndex, _logo.BackIndex, _logo.BackColorIndex);

            UpdateButton();
        }

        private void OnFrontColorSelected(int color)
        {
            var colorIndex = (byte) Array.IndexOf(_logic.Defs.clan.frontColors, color);
            Logo = new ClanLogo(_logo.FrontIndex, colorIndex, _logo.BackIndex, _logo.BackColorIndex);

            UpdateButton();
        }

        private void OnBackSelected(string sprite)
        {
            var spriteIndex = (byte) Array.IndexOf(_logic.Defs.clan.backs, sprite);
            Logo = new ClanLogo(_logo.FrontIndex, _logo.FrontColorIndex, spriteIndex, _logo.BackColorIndex);

            UpdateButton();
        }

        private void OnBackColorSelected(int color)
        {
            var colorIndex = (byte) Array.IndexOf(_logic.Defs.clan.backColors, color);
            Logo = new ClanLogo(_logo.FrontIndex, _logo.FrontColorIndex, _logo.BackIndex, colorIndex);

            UpdateButton();
        }

        private void UpdateButton()
        {
            var interactable = _logo != _origLogo;
            _button.interactable = interactable;
            // A disabled button is also desaturated, and Reset restores its look once it is
            // enabled.
            if (!interactable)
                _button.gameObject.Desaturate(false);
            else
                _button.gameObject.Reset();
        }

        private void OnDestroy()
        {
            // Clears subscribers so a destroyed dialog does not keep them referenced.
            Done = null;
        }
    }
}
