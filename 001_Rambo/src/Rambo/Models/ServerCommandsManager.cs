/*
 * Shows a blocking overlay while a clan command runs on the shared logic, and turns the command's
 * failure reason into a localized error dialog. The constructor subscribes to the clan command
 * execute, complete and error events. Execute shows the overlay and attaches the common error
 * handler to the task; complete or error hides the overlay. Only one overlay is tracked, so a
 * second execute before any completion reuses the open overlay, and the first complete or error
 * hides it.
 */
using Elravan.Server;
using Elravan.Auth;
using Elravan.SharedLogic;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using rambo.battle;
using System;
using Elravan.Configuration;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Utils;
using UnityEngine;
using Elravan.Locale;
using Elravan.Resources;
using Random = System.Random;
using Rambo.Utils;
using Rambo.Gui.Data;
using lanvetor.rambo.clanData;

namespace Rambo.Models
{
	public class ServerCommandsManager
	{
		private readonly ISharedLogic _sharedLogic;
		private readonly GuiManager _guiManager;
		/// <summary>
		/// Null when no overlay is shown; BlockScreen and UnblockScreen check it so they neither
		/// show a second overlay nor hide when nothing is open.
		/// </summary>
		private BlockingOverlay _blockingOverlay;

		public ServerCommandsManager(ISharedLogic sharedLogic, DataCenter dataCenter, GuiManager guiManager)
		{
			_sharedLogic = sharedLogic;
			_guiManager = guiManager;

			_sharedLogic.ClanCommandExecute += OnClanCommandExecute;
			_sharedLogic.ClanCommandComplete += OnClanCommandComplete;
			_sharedLogic.ClanCommandError += OnClanCommandError;

		}

		private void OnClanCommandExecute(ServerCommandTask task)
		{
			BlockScreen();

			if (task != null)
			{
				// ErrorUnique is set on each executed task, so that command's failure reason is
				// routed to the dialog logic below.
				task.ErrorUnique = OnClanCommandErrorCommonProcessing;
			}
		}

		private void OnClanCommandComplete(ServerCommandTask task)
		{
			UnblockScreen();
		}

		private void OnClanCommandError(ServerCommandTask task)
		{
			UnblockScreen();
		}

		private void BlockScreen()
		{
			Debug.Log("Blocking screen");

			if (_blockingOverlay == null)
			{
				_blockingOverlay = BlockingOverlay.ShowConnecting(_guiManager); 
			}
		}

		private void UnblockScreen()
		{
			Debug.Log("Unblocking screen");

			if (_blockingOverlay != null)
			{
				BlockingOverlay.Hide(_guiManager, false);
				_blockingOverlay = null;
			}
		}

		/// <summary>
		/// Picks the dialog from the failure message. MinLevel and MinRating share the rating text,
		/// and the last two branches close every open dialog first. An unlisted message builds a
		/// key, e.g. "Banned" gives clan_command_error_Banned, and falls back to
		/// clan_unknown_logic_error when the locale lacks that key.
		/// </summary>
		private void OnClanCommandErrorCommonProcessing(IProcessingTask task)
		{
			var error = task.Result.Message;
			switch (error)
			{
				case "MinLevel":
				case "MinRating":
				{
					var errorDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Additive);
					errorDialog.InitOkDialog("clan_join_error_title", "clan_join_error_rating", "close_button");
					break;
				}
				case "MaxMembers":
				{
					var errorDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Additive);
					errorDialog.InitOkDialog("clan_join_error_title", "clan_join_error_maxmembers", "close_button");
					break;
				}
				case "UnknownError":
				{
					_guiManager.CloseAllDialogs();
					var errorDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Additive);
					errorDialog.InitOkDialog("error_title", "clan_unknown_logic_error", "ok_button");
					break;
				}
				default:
				{
					_guiManager.CloseAllDialogs();
					var errorDialog = _guiManager.Show<SimpleDialog>(DisplayMode.Additive);
					var key = "clan_command_error_" + error;
					if (!Locale.ContainsKey(key))
					{
						key = "clan_unknown_logic_error";
					}
					errorDialog.InitOkDialog("error_title", key, "ok_button");
					// For these two reasons, and only when GameState.IsCarrier is set, pressing OK
					// also calls GameStateManager.ReturnHome.
					if (error == "NotAMember" || error == "PermissionDenied")
					{
						if(GameStateManager.GameState.IsCarrier)
						{
							errorDialog.OnOkCallback += GameStateManager.ReturnHome;
						}
					}
					break;
				}
			}
		}


	}


}
