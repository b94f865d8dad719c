/*
 * Toggles the login state for one social platform. When the user is logged out, a click starts a
 * login. When the user is logged in, Game Center logs out at once and every other platform first
 * asks for confirmation through a yes/no dialog whose yes callback performs the logout. Dispose
 * has nothing to release because no events are subscribed.
 */
using System;
using Elravan.Locale;
using Elravan.Social;
using Rambo.Gui;
using Rambo.Gui.Controllers;


namespace Rambo.Social.SocialButtonClickHandlers
{
    public class SimpleLoginHandler : IDisposable, ISocialButtonClickHandler
    {
        private readonly GuiManager _guiManager;
        private readonly SocialPlatform _platform;
        private readonly Action _additionalClickAction;

        public SimpleLoginHandler(GuiManager guiManager, SocialPlatform platform, Action additionalClickAction = null)
        {
            _guiManager = guiManager;
            _platform = platform;
            _additionalClickAction = additionalClickAction;
        }

        public void Handle()
        {
            if (_additionalClickAction != null)
            {
                _additionalClickAction();
            }
            if (!SocialManager.Instance.IsLoggedIn(_platform))
            {
                SocialManager.Instance.Login(_platform, true);
            }
            else
            {
                // Game Center logs out without the confirmation dialog.
                if (_platform == SocialPlatform.GameCenter)
                {
                    SocialManager.Instance.Logout(_platform);
                    return;
                }
                var dialog = _guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.DialogBoard, true);

                string platformName;
                if (_platform == SocialPlatform.Facebook)
                {
                    platformName = Locale.TryGet("social_facebook");
                }
                else if (_platform == SocialPlatform.GameCenter)
                {
                    platformName = Locale.TryGet("social_game_center");
                }
                else
                {
                    // Any platform other than Facebook or Game Center is labelled with the Google
                    // name.
                    platformName = Locale.TryGet("social_google");
                }

                // The localized platform name is passed as a format argument to the logout title
                // and message.
                dialog.InitYesNoDialogWithArgs("logout_title", "logout_message", "yes_button", "no_button", platformName);
                dialog.OnYesCallback += () =>
                {
                    SocialManager.Instance.Logout(_platform);
                };
            }
        }

        public void Dispose()
        {
        }
    }
}
