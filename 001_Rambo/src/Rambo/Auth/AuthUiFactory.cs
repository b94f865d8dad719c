/*
 * Builds the GUI presenters that the auth layer uses for account-link conflicts and for the
 * loading screen, all bound to one GuiManager. The two primary presenters show a
 * ChooseProgressDialog comparing the current and other player data, with the other marked as
 * Facebook. They resolve through CallResolved with the chosen AuthData. The relink variant asks
 * for a yes/no confirmation first. When the version handler reports an updated version, it instead
 * shows an OK dialog whose close only invokes the cancel callback.
 */
namespace Rambo.Auth
{
    using System;
    using Elravan.Auth;
    using Rambo.Common;
    using Rambo.Gui;
    using Rambo.Gui.Controllers;

    /// <summary>
    /// Each factory call returns a new presenter, so no dialog state is shared between conflicts.
    /// </summary>
    public class AuthUiFactory : ILinkConflictResolverFactory
    {
        private readonly GuiManager _guiManager;

        public AuthUiFactory(GuiManager guiManager)
        {
            _guiManager = guiManager;
        }

        public ILinkConflictResolver CreatePrimarySelector()
        {
            return new PrimarySelectorDialogPresenter(_guiManager);
        }

        public ILinkConflictResolver CreatePrimaryRelink()
        {
            return new PrimaryRelinkDialogPresenter(_guiManager);
		}

        public ILinkConflictResolver CreateSecondarySelector()
        {
            return new SecondarySelectorDialogPresenter(_guiManager);
        }

        public ILinkConflictResolver CreateSecondaryRelink()
        {
            return new SecondaryRelinkDialogPresenter(_guiManager);
        }

        public ILoadingUiPresenter CreateLoadingUi()
        {
            return new LoadingDialogPresenter(_guiManager);
        }
    }

    /// <summary>
    /// Show opens the loading screen as a modal; Close does nothing here.
    /// </summary>
    public class LoadingDialogPresenter : ILoadingUiPresenter
    {
        private readonly Elravan.Gui.GuiManagerBase _guiManager;

        public LoadingDialogPresenter(Elravan.Gui.GuiManagerBase guiManager)
        {
            _guiManager = guiManager;
        }

        public void Show()
        {
            _guiManager.Show<ScreenLoading>(Elravan.Gui.DisplayMode.Modal);
        }

        public void Close()
        {
        }
    }

    public class PrimaryRelinkDialogPresenter : RelinkDialogPresenter
    {
        private readonly GuiManager _guiManager;

        private ChooseProgressDialog _selectDialog;

        /// <summary>
        /// The close callback in ShowDialog reads this field when it fires, so it is stored here
        /// rather than passed in.
        /// </summary>
        private Action _onCancel;

        public PrimaryRelinkDialogPresenter(GuiManager guiManager)
        {
            _guiManager = guiManager;
        }

        public override void Show(AuthData current, AuthData other, Action<AuthData> onResolved, Action onCancel = null)
        {
            base.Show(current, other, onResolved, onCancel);
            _onCancel = onCancel;
        }

        protected override void ShowDialog()
        {
            base.ShowDialog();
            // The other account's platform is set to Facebook before the dialog is built from it.
            _otherPlayerData.Platform = Elravan.Social.SocialPlatform.Facebook;

            // On this path no choice is offered: closing the OK dialog only invokes the cancel
            // callback, and CallResolved is not called.
            if(_versionHandler != null && _versionHandler.IsUpdatedVersion)
            {
                var updateVersionDialog = _guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.ModalQueued);
                updateVersionDialog.InitOkDialogWithArgs("auth_updated_version_required_title",
                    "auth_updated_version_required_desc",
                    "ok_button",
                    Elravan.Locale.Locale.TryGet("application_name"));
                updateVersionDialog.OnCloseCallback += () =>
                {
                    if(_onCancel != null)
                    {
                        _onCancel();
                    }
                };
                return;
            }

            _selectDialog = _guiManager.Show<ChooseProgressDialog>(Elravan.Gui.DisplayMode.ModalQueued);
            _selectDialog.Init(_currentPlayerData, _otherPlayerData);
            _selectDialog.IsModal = true;
            // Choosing the other account warns with the "select other" text and resolves to the
            // other AuthData. Any other id, including null, warns with the "select current" text
            // and resolves to the current AuthData. The choice dialog closes only on Yes, so
            // answering No leaves it open for another pick.
            _selectDialog.Selected += userId =>
            {
                if(userId == _otherPlayerData.AuthData.UserId)
                {
                    var simpleDialog = _guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.ModalQueued);
                    simpleDialog.InitYesNoDialogWithArgs("choose_progress_alert_title", "choose_progress_select_other_warning", "yes_button", "no_button", Elravan.Locale.Locale.TryGet("social_facebook"));
                    simpleDialog.OnYesCallback += () =>
                    {
                        _selectDialog.Close();
                        CallResolved(_otherPlayerData.AuthData);
                    };
                }
                else
                {
                    var simpleDialog = _guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.ModalQueued);
                    simpleDialog.InitYesNoDialogWithArgs("choose_progress_alert_title", "choose_progress_select_current_warning", "yes_button", "no_button", Elravan.Locale.Locale.TryGet("social_facebook"));
                    simpleDialog.OnYesCallback += () =>
                    {
                        _selectDialog.Close();
                        CallResolved(_currentPlayerData.AuthData);
                    };
                }
            };
        }
    }

    public class PrimarySelectorDialogPresenter : RelinkDialogPresenter
    {
        private readonly GuiManager _guiManager;

        private ChooseProgressDialog _selectDialog;

        public PrimarySelectorDialogPresenter(GuiManager guiManager)
        {
            _guiManager = guiManager;
        }

        protected override void ShowDialog()
        {
            base.ShowDialog();
            _otherPlayerData.Platform = Elravan.Social.SocialPlatform.Facebook;
            _selectDialog = _guiManager.Show<ChooseProgressDialog>(Elravan.Gui.DisplayMode.ModalQueued);
            _selectDialog.Init(_currentPlayerData, _otherPlayerData);
            _selectDialog.IsModal = true;
            // Resolves at once with no confirmation. A null id resolves to null, the current id
            // resolves to the current AuthData, and any other id resolves to the other AuthData.
            _selectDialog.Selected += userId =>
            {
                if(userId == null)
                {
                    _selectDialog.Close();
                    CallResolved(null);
                }
                else if(userId == _currentPlayerData.AuthData.UserId)
                {
                    _selectDialog.Close();
                    CallResolved(_currentPlayerData.AuthData);
                }
                else
                {
                    _selectDialog.Close();
                    CallResolved(_otherPlayerData.AuthData);
                }
            };
        }
    }
}
