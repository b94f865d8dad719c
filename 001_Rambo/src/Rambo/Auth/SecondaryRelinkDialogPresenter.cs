/*
 * Shows the progress choice dialog for a relink conflict once both accounts' info has loaded,
 * labelling the other account as Google Play. Picking the other account closes the chooser and
 * resolves with it at once. Picking anything else first asks for confirmation, and only a Yes
 * answer closes the chooser and resolves with the current account.
 */
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Gui.Controllers;

namespace Rambo.Auth
{
	public class SecondaryRelinkDialogPresenter : RelinkDialogPresenter
	{
		private readonly GuiManager _guiManager;
		private ChooseProgressDialog _selectDialog;

		public SecondaryRelinkDialogPresenter(GuiManager guiManager)
		{
			_guiManager = guiManager;
		}

		protected override void ShowDialog()
		{
			base.ShowDialog();

			// The platform and its locale key are fixed to Google Play, and the None start value
			// is always replaced.
			var type = Elravan.Social.SocialPlatform.None;
			var socialId = string.Empty;

			type = Elravan.Social.SocialPlatform.GooglePlay;
			socialId = "social_google";

			_otherPlayerData.Platform = type;

			_selectDialog = _guiManager.Show<ChooseProgressDialog>(DisplayMode.Modal, false);
			_selectDialog.Init(_currentPlayerData, _otherPlayerData);
			_selectDialog.IsModal = true;
			_selectDialog.Selected += userId =>
			{
				if (userId == _otherPlayerData.AuthData.UserId)
				{
					_selectDialog.Close();
					CallResolved(_otherPlayerData.AuthData);

					return;
				}

				// The warning text gets the localized Google Play name as its argument.
				var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Modal, false);
				dialog.InitYesNoDialogWithArgs(
                    "choose_progress_alert_title",
                    "choose_progress_select_current_warning",
                    "yes_button",
                    "no_button",
                    Locale.TryGet(socialId)
                );
				// No handler is attached for No, so the chooser stays open for another pick.
				dialog.OnYesCallback += () =>
				{
					_selectDialog.Close();
					CallResolved(_currentPlayerData.AuthData);
				};
			};
		}
	}
}
