/*
 * Shows the progress choice dialog once both accounts' info has loaded and maps the player's pick
 * to a resolution. A null pick closes the chooser and resolves with null. The current account's
 * user id needs confirmation through a warning that names Google Play. Any other id resolves with
 * the other account, which is always shown as Google Play.
 */
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Social;
using Rambo.Gui;
using Rambo.Gui.Controllers;

namespace Rambo.Auth
{
	public class SecondarySelectorDialogPresenter : RelinkDialogPresenter
	{
		private readonly GuiManager _guiManager;
		private ChooseProgressDialog _selectDialog;

		public SecondarySelectorDialogPresenter(GuiManager guiManager)
		{
			_guiManager = guiManager;
		}

		protected override void ShowDialog()
		{
			base.ShowDialog();

			var socialId = string.Empty;
			socialId = "social_google";

			_otherPlayerData.Platform = SocialPlatform.GooglePlay;

			_selectDialog = _guiManager.Show<ChooseProgressDialog>(DisplayMode.Modal, false);
			_selectDialog.Init(_currentPlayerData, _otherPlayerData);
			_selectDialog.IsModal = true;
			_selectDialog.Selected += s =>
			{
				if (s == null)
				{
					_selectDialog.Close();
					CallResolved(null);
					return;
				}

				// Only a Yes answer resolves, and without one the chooser stays open.
				if (s == _currentPlayerData.AuthData.UserId)
				{
					var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Modal, false);
					dialog.IsModal = true;
					dialog.InitYesNoDialogWithArgs(
                        "choose_progress_alert_title",
                        "choose_progress_select_current_warning",
                        "yes_button",
                        "no_button",
                        Locale.TryGet(socialId)
                    );
					dialog.OnYesCallback += () =>
					{
						_selectDialog.Close();
						CallResolved(_currentPlayerData.AuthData);
					};

					return;
				}

				// Any non-null id other than the current one lands here, not only the other
				// account's id.
				_selectDialog.Close();
				CallResolved(_otherPlayerData.AuthData);
			};
		}
	}
}
