namespace Rambo.Battle.Initialization
{
	using System;
	using System.Collections.Generic;
	using JsonFx.Json;
	using Elravan.Gui;
	using Elravan.Server;
	using Rambo.Gui;
	using Rambo.Gui.Controllers;
	using Rambo.Initialization;
	using Rambo.Mellano.Events;
	using Rambo.SharedLogic;
	using lanvetor.rambo.defData;
	using lanvetor.rambo.modules.battleModule;
	using rambo.battle;
	using UnityEngine;

	/// <summary>
	/// Runs one attack: starts the battle in the shared logic, switches to the enemy map and loads
	/// the battle through the Battle/Initialization tasks, shows the battle screen, and when the
	/// simulation ends the battle, sends the battleEnd command and shows the end dialog. End is
	/// raised when the player closes that dialog.
	/// </summary>
	public class BattleManager : IBattleManager
	{
		private static readonly float[] BattleSpeeds = { 1f, 2f };

		protected readonly ProcessingQueue _processingQueue;
		protected readonly ISharedLogic _logic;
		protected readonly GuiManager _guiManager;
		protected readonly DataCenter _dataCenter;

		protected ScreenLoading _screenLoading;
		/// <summary>
		/// Called when the simulation ends the battle.
		/// </summary>
		protected Action _battleEndHandler;
		protected string _mapId;
		protected string _serializedDefs;
		protected string _serializedState;

		private string _cellId;
		private int _battleReportId = -1;
		private LoadingQueue _queue;
		private LoadLocationTask _loadLocationTask;
		private InitBattleTask _initBattleTask;
		private BattleVisualizer _battleVisualizer;
		private BattleTimeManager _timeManager;
		private ScreenBattle _screenBattle;
		private BattleEndDialog _endDialog;
		private EndBattleResult _battleReward;
		private List<string> _progressedMissions = new List<string>();

		public BattleManager(ProcessingQueue processingQueue, ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter)
		{
			_processingQueue = processingQueue;
			_logic = logic;
			_guiManager = guiManager;
			_dataCenter = dataCenter;
		}

		public event Action End;
		public event Action Error;
		public event Action BattleStarted;
		public event Action BattleCanceled;
		public event Action<BattleVisualizer> SwitchBattleComplete;

		/// <summary>
		/// Attacks a world map cell (cellId) or the author of a battle report (battleReportId, with
		/// cellId null) on map mapId. spendReal pays missing resources with real money.
		/// </summary>
		public void Init(string cellId, int battleReportId, string mapId, bool spendReal)
		{
			_cellId = cellId;
			_battleReportId = battleReportId;
			_mapId = mapId;

			if (cellId != null)
				_logic.Commands.StartCellBattle(cellId, spendReal);
			else
				_logic.Commands.StartBattleReportBattle(battleReportId, spendReal);

			BeforeSwitchingToMap();

			var switchTask = new SwitchToBattleTask(_dataCenter, _logic, _processingQueue, mapId, cellId, battleReportId);
			StartQueue(switchTask, switchTask);
		}

		/// <summary>
		/// Leaves the current map: shows the loading screen and drops the base's models and views,
		/// whose location the battle reuses.
		/// </summary>
		protected void BeforeSwitchingToMap()
		{
			InvokeBattleStartedEvent();

			_screenLoading = _guiManager.TryGet<ScreenLoading>() ?? _guiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal);

			_dataCenter.MapModel.Dispose();
			_dataCenter.MapView.Dispose();
			_dataCenter.LocationView.Dispose();

			_battleEndHandler = SendEndBattleBatch;
		}

		protected void InvokeBattleStartedEvent()
		{
			if (BattleStarted != null)
				BattleStarted();
		}

		/// <summary>
		/// Loads the battle of dataProvider. A switchTask, when given, runs first and fills
		/// dataProvider.
		/// </summary>
		protected void StartQueue(IBattleDataProvider dataProvider, ILoadingTask switchTask)
		{
			_queue = new LoadingQueue();
			if (switchTask != null)
				_queue.Add(switchTask);

			var preload = new ExtractPreloadDataTask(dataProvider);
			var units = new LoadUnitPrefabsTask(dataProvider, preload);
			var mapItems = new LoadMapItemPrefabsTask(dataProvider);
			var effects = new InitBattleEffectManagerTask(preload, units, mapItems);
			_loadLocationTask = new LoadLocationTask(dataProvider);
			_initBattleTask = new InitBattleTask(dataProvider, mapItems, effects);

			_queue.Add(_loadLocationTask);
			_queue.Add(preload);
			_queue.Add(units);
			_queue.Add(mapItems);
			_queue.Add(effects);
			_queue.Add(_initBattleTask);

			_queue.Complete += OnQueueComplete;
			_queue.Error += OnQueueError;

			if (_screenLoading == null)
				_screenLoading = _guiManager.TryGet<ScreenLoading>() ?? _guiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal);
			_screenLoading.SetProgressProvider(_queue);
			_queue.Start();
		}

		private void OnQueueComplete(LoadingQueue queue)
		{
			_queue = null;
			_battleVisualizer = _initBattleTask.BattleVisualizer;
			_battleVisualizer.BattleEnded += OnBattleEnded;
			_loadLocationTask.LevelEventHandler.SetListener(_battleVisualizer.BattleTool);
			_timeManager = new BattleTimeManager(BattleSpeeds);

			_screenBattle = _guiManager.Show<ScreenBattle>(DisplayMode.MainMenu);
			_screenBattle.Init(_battleVisualizer.BattleTool, _timeManager, _cellId, _battleReportId);

			CloseLoadingScreen();

			if (SwitchBattleComplete != null)
				SwitchBattleComplete(_battleVisualizer);
		}

		private void OnQueueError(ILoadingTask task)
		{
			Debug.LogError("Battle loading failed: " + task.ErrorCode);
			_queue.StopImmediately();
			_queue = null;
			CloseLoadingScreen();

			if (BattleCanceled != null)
				BattleCanceled();
			if (Error != null)
				Error();
		}

		private void OnBattleEnded()
		{
			if (_battleEndHandler != null)
				_battleEndHandler();
		}

		/// <summary>
		/// Sends the battle's actions and length with the battleEnd command, then shows the end
		/// dialog once the server has taken the batch.
		/// </summary>
		protected void SendEndBattleBatch()
		{
			var result = State.instance.getResult();
			var missionsBefore = GetMissionStates();

			_battleReward = _logic.Commands.BattleEnd(_initBattleTask.ActionStorage.GetActions(), State.instance.time);
			var progressedMissions = GetProgressedMissions(missionsBefore);

			var task = _processingQueue.SendBatch(true);
			task.Complete += t => ShowBattleEndDialog(result, progressedMissions);
		}

		private void ShowBattleEndDialog(ProcessResult result, List<string> progressedMissions)
		{
			_progressedMissions = progressedMissions;
			_endDialog = _guiManager.Show<BattleEndDialog>(DisplayMode.Modal);
			_endDialog.OnOkCallback += OnEndDialogClosed;
			InitBattleEndDialog(_endDialog, result);
		}

		protected virtual void InitBattleEndDialog(BattleEndDialog dialog, ProcessResult result)
		{
			var losses = GetLosses(result);
			var heroLosses = GetHeroLosses(result);
			var returnToMap = _cellId != null;

			if (result.victory)
			{
				var cell = _cellId == null ? null : _dataCenter.GlobalMapModel.GetOpenCell(_cellId);
				var isMine = _cellId != null && _logic.Defs.globalMap.cells[_cellId] is GlobalMapCellMineDef;
				var isNpc = cell != null && !string.IsNullOrEmpty(cell.NpcMapId);
				dialog.InitVictory(losses, heroLosses, _battleReward, cell != null && cell.PlayerId == null && !isNpc, isMine,
					returnToMap, isNpc, null, _logic.Data.self.player.name, _progressedMissions);
			}
			else
			{
				dialog.InitDefeat(losses, heroLosses, _dataCenter.SquadsModel.Squads, returnToMap, true);
			}
		}

		private void OnEndDialogClosed()
		{
			_endDialog.OnOkCallback -= OnEndDialogClosed;
			_endDialog = null;
			if (End != null)
				End();
		}

		/// <summary>
		/// Units lost in each squad, by squad id.
		/// </summary>
		protected Dictionary<int, int> GetLosses(ProcessResult result)
		{
			var losses = new Dictionary<int, int>();
			var keys = (haxe.ds._IntMap.IntMapKeyIterator) result.squads.keys();
			while (keys.hasNext())
			{
				var squadId = haxe.lang.Runtime.toInt(keys.next());
				losses[squadId] = ((SquadResult) result.squads.@get(squadId)).losses.units;
			}
			return losses;
		}

		/// <summary>
		/// The squads whose hero died, by squad id.
		/// </summary>
		protected Dictionary<int, bool> GetHeroLosses(ProcessResult result)
		{
			var losses = new Dictionary<int, bool>();
			var keys = (haxe.ds._IntMap.IntMapKeyIterator) result.squads.keys();
			while (keys.hasNext())
			{
				var squadId = haxe.lang.Runtime.toInt(keys.next());
				if (((SquadResult) result.squads.@get(squadId)).losses.hero != null)
					losses[squadId] = true;
			}
			return losses;
		}

		/// <summary>
		/// How often each skill was used in this battle and at which level the player has it.
		/// </summary>
		protected void FillSkillData(IBattleSkillData data)
		{
			if (data == null || _battleVisualizer == null)
				return;

			var tool = _battleVisualizer.BattleTool;
			data.ArtilleryAmt = tool.GetActionUseCount("artillery");
			data.ArtilleryLevel = GetSkillLevel("artillery");
			data.NapalmAmt = tool.GetActionUseCount("napalm");
			data.NapalmLevel = GetSkillLevel("napalm");
			data.FreezeAmt = tool.GetActionUseCount("freeze");
			data.FreezeLevel = GetSkillLevel("freeze");
			data.MedkitAmt = tool.GetActionUseCount("medkit");
			data.MedkitLevel = GetSkillLevel("medkit");
			data.FlareAmtOne = tool.GetActionUseCount("flare");
			data.FlareLevel = GetSkillLevel("flare");
			data.SmokeAmt = tool.GetActionUseCount("smoke");
			data.SmokeLevel = GetSkillLevel("smoke");
			data.EnrageAmt = tool.GetActionUseCount("enrage");
			data.EnrageLevel = GetSkillLevel("enrage");
			data.ParatroopersAmt = tool.GetActionUseCount("paratroopers");
			data.ParatrooperLevel = GetSkillLevel("paratroopers");
		}

		private static int GetSkillLevel(string action)
		{
			var stats = State.instance == null ? null : State.instance.actions.@get(action) as AbilStats;
			return stats == null ? 0 : stats.level;
		}

		private Dictionary<string, string> GetMissionStates()
		{
			var states = new Dictionary<string, string>();
			foreach (var pair in _logic.Data.self.missions.currentMissions)
				states[pair.Key] = JsonWriter.Serialize(pair.Value);
			return states;
		}

		/// <summary>
		/// The missions the battleEnd command moved on.
		/// </summary>
		private List<string> GetProgressedMissions(Dictionary<string, string> before)
		{
			var progressed = new List<string>();
			foreach (var pair in GetMissionStates())
			{
				string old;
				if (!before.TryGetValue(pair.Key, out old) || old != pair.Value)
					progressed.Add(pair.Key);
			}
			return progressed;
		}

		protected SimpleDialog ShowErrorMessage(string message)
		{
			var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Modal, true);
			dialog.InitOkDialog("error_title", message, "ok_button");
			return dialog;
		}

		private void CloseLoadingScreen()
		{
			if (_screenLoading != null)
			{
				_guiManager.Close(_screenLoading);
				_screenLoading = null;
			}
		}

		/// <summary>
		/// Stops a loading still running and releases the battle: its views, the simulation, the
		/// battle screen and the location.
		/// </summary>
		public virtual void Uninit()
		{
			if (_queue != null)
			{
				_queue.StopImmediately();
				_queue = null;
			}
			CloseLoadingScreen();

			// The battle screen reads the State each frame until its close takes effect (at the frame's end): it stops before the State is released.
			if (_screenBattle != null)
				_screenBattle.enabled = false;
			if (_battleVisualizer != null)
			{
				_battleVisualizer.BattleEnded -= OnBattleEnded;
				_battleVisualizer.Uninit();
				_battleVisualizer = null;
			}
			if (_timeManager != null)
			{
				_timeManager.Uninit();
				_timeManager = null;
			}
			if (_screenBattle != null)
			{
				_guiManager.Close(_screenBattle);
				_screenBattle = null;
			}
			if (_endDialog != null)
			{
				_endDialog.OnOkCallback -= OnEndDialogClosed;
				_endDialog = null;
			}
			if (_loadLocationTask != null)
			{
				if (_loadLocationTask.Location != null)
					UnityEngine.Object.Destroy(_loadLocationTask.Location);
				_loadLocationTask.Stop();
				_loadLocationTask = null;
			}
		}
	}
}
