/*
 * Shows timed tutorial-style arrows on two buttons once the tutorial is done. When game data
 * arrives, `LogicOnDataInited` schedules a tick through `ShowArrow`. `TickEventOnComplete` then
 * shows the global-map button arrow, or re-schedules while other UI is busy. Any GUI stack change,
 * info panel opening or new tutorial stage removes that arrow. Entering the global map cancels the
 * pending tick and, at most once per instance, points an arrow at the attack button, which is
 * removed when the map menu closes.
 */
using System;
using Elravan.Gui;
using Elravan.SharedLogic;
using Rambo.GlobalMap;
using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Gui.Data;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.Server;
using Rambo.Views;
using Rambo.Views.Common;
using UnityEngine;
using Elravan.Utils;

namespace Rambo.Models
{
	public class GameplayHelper
	{
		private readonly ISharedLogic _logic;
		private readonly GlobalMapView _globalMapView;
		private readonly GuiManager _guiManager;
		private readonly DataCenter _dataCenter;
		/// <summary>
		/// True while the global-map button arrow is shown; `RemoveGlobalMapButtonArrow` clears it.
		/// </summary>
		private bool _arrowEnabled;
		private bool _attackButtonArrowEnabled;
		/// <summary>
		/// Set the first time the global map is entered with the tutorial finished, so the
		/// attack-arrow check runs only once.
		/// </summary>
		private bool _globalMapItemHelp;
		private ITickEvent _tickEvent;

		public GameplayHelper(ISharedLogic logic, GlobalMapView globalMapView, GuiManager guiManager, DataCenter dataCenter)
		{
			_logic = logic;
			_guiManager = guiManager;
			_dataCenter = dataCenter;
			_globalMapView = globalMapView;

			_globalMapView.MenuStatusChanged += GlobalMapViewOnMenuStatusChanged;
			_logic.DataInited += LogicOnDataInited;
			GameStateManager.GameStateChanged += GameStateManagerOnGameStateChanged;
		}

		private void GlobalMapViewOnMenuStatusChanged(string s, bool b)
		{
			// Acts only after the global-map help has run and only when the menu is reported
			// closed; it then unsubscribes itself, so this happens once.
			if (_globalMapItemHelp && !b)
			{
				if (_attackButtonArrowEnabled)
				{
					ButtonsController.Instance.RemoveButtonArrow("GlobalMapAttackButton");
					_attackButtonArrowEnabled = false;
				}
				_globalMapView.MenuStatusChanged -= GlobalMapViewOnMenuStatusChanged;
			}
		}

		private void LogicOnDataInited(GameData gameData)
		{
			gameData.self.tutorialStageChanged += SelfOnTutorialStageChanged;
			if (gameData.self.tutorDoneSessionNumber == null)
			{
				gameData.self.tutorDoneSessionNumberChanged += SelfOnTutorDoneSessionNumberChanged;
			}
			else
			{
				// Passes the session number plus one, so with session 5 and tutorial done in
				// session 5 the difference is 1 and the arrow waits 120.
				ExecuteHelpActions(gameData.self.sessionNumber.Value + 1, gameData.self.tutorDoneSessionNumber.Value);
			}
		}

		private void SelfOnTutorialStageChanged(string s)
		{
			if (_arrowEnabled && !string.IsNullOrEmpty(s))
			{
				RemoveGlobalMapButtonArrow();
			}
		}

		private void GameStateManagerOnGameStateChanged(GameState gameState)
		{
			if (gameState != null && gameState.IsGlobalMap)
			{
				_arrowEnabled = false;
				if (_tickEvent != null)
				{
					_tickEvent.Dispose();
				}
				_tickEvent = null;
				if (!_globalMapItemHelp)
				{
					// Requires a recorded tutorial-done session and no active tutorial stage;
					// `_globalMapItemHelp` is set even when the difference rules the arrow out.
					if (_logic.Data.self.tutorDoneSessionNumber != null && string.IsNullOrEmpty(_logic.Data.self.tutorialStage))
					{
						_globalMapItemHelp = true;
						var diff = _logic.Data.self.sessionNumber.Value - _logic.Data.self.tutorDoneSessionNumber.Value;
						if (diff == 0 || diff == 1)
						{
							PrepareActions();
							ButtonsController.Instance.AddButtonArrow("GlobalMapAttackButton", ArrowTarget.Right, true, 1f, true);
							_attackButtonArrowEnabled = true;
						}
					}
				}
			}
		}

		private void SelfOnTutorDoneSessionNumberChanged(int? i)
		{
			// Unsubscribes first so the help is scheduled at most once from this event.
			_logic.Data.self.tutorDoneSessionNumberChanged -= SelfOnTutorDoneSessionNumberChanged;
			if (i != null)
			{
				ExecuteHelpActions(_logic.Data.self.sessionNumber.Value, i.Value);
			}
		}

		private void ExecuteHelpActions(int sessionNumber, int tutorDoneSessionNumber)
		{
			// Only differences 0 and 1 show anything: 0 gives `ShowArrow(60)` and 1 gives
			// `ShowArrow(120)`.
			switch (sessionNumber - tutorDoneSessionNumber)
			{
				case 0:
				case 1:
					ShowArrow(60 * (sessionNumber - tutorDoneSessionNumber + 1));
					break;
			}
		}

		private void ShowArrow(int timer)
		{
			PrepareActions();
			// The timer is multiplied by 1000 before `AddIn`, so 60 becomes 60000.
			_tickEvent = _logic.GlobalTicks.AddIn(timer * 1000, TickEventOnComplete);
		}

		private void TickEventOnComplete()
		{
			_tickEvent = null;
			if (!NeedDelay())
			{
				ButtonsController.Instance.AddButtonArrow("GlobalMapButton", ArrowTarget.TopLeft, true);
				_arrowEnabled = true;
				var main = _guiManager.TryGet<ScreenMain>();
				if (main != null)
				{
					main.OnInfoPanelOpen += ScreenMainOnOnInfoPanelOpen;
				}
				_guiManager.OnGuiStackChanged += GuiManagerOnOnGuiStackChanged;
			}
			else
			{
				// When other UI is busy, retries with a value of 5 (5000 after scaling) until
				// `NeedDelay` is false.
				ShowArrow(5);
			}
		}

		private void GuiManagerOnOnGuiStackChanged(GuiControllerBase guiControllerBase, bool b)
		{
			RemoveGlobalMapButtonArrow();
		}

		private void ScreenMainOnOnInfoPanelOpen()
		{
			RemoveGlobalMapButtonArrow();
		}

		private void RemoveGlobalMapButtonArrow()
		{
			ButtonsController.Instance.RemoveButtonArrow("GlobalMapButton");
			_arrowEnabled = false;
			var main = _guiManager.TryGet<ScreenMain>();
			if (main != null)
			{
				main.OnInfoPanelOpen -= ScreenMainOnOnInfoPanelOpen;
			}
			_guiManager.OnGuiStackChanged -= GuiManagerOnOnGuiStackChanged;
		}

		private void PrepareActions()
		{
			// Loads the arrow prefab and attaches arrows to the first `TopCanvas` found; it must
			// run before `AddButtonArrow`.
			var res = UnityEngine.Resources.Load<GameObject>("Gui/Tutorial/TutorialArrow");
			ButtonsController.Instance.SetArrowPrefab(res, 0f);
			ButtonsController.Instance.SetArrowContainer(UnityEngine.Object.FindObjectOfType<TopCanvas>());
		}

		private bool NeedDelay()
		{
			// Delays while any window is open, the location is not in Normal mode, or a tutorial
			// stage is active.
			if (_guiManager.HasOpenWindows() || _dataCenter.LocationView.LocationMode != LocationMode.Normal ||
			    !string.IsNullOrEmpty(_logic.Data.self.tutorialStage))
			{
				return true;
			}
			var main = _guiManager.TryGet<ScreenMain>();
			if (main != null && main.IsInfoPanelsOpen())
			{
				return true;
			}
			return false;
		}
	}
}
