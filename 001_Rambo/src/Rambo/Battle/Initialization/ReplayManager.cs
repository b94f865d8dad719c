namespace Rambo.Battle.Initialization
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Elravan.Gui;
	using Rambo.Gui;
	using Rambo.Gui.Controllers;
	using Rambo.Initialization;
	using Rambo.SharedLogic;
	using rambo.battle;
	using UnityEngine;

	/// <summary>
	/// Plays a recorded battle: loads it through the Battle/Initialization tasks like an attack,
	/// then feeds the recorded actions to the simulation at the battle time they were taken, under
	/// the replay screen. End is raised when the player leaves the replay.
	/// </summary>
	public class ReplayManager : IBattleManager
	{
		private static readonly float[] ReplaySpeeds = { 1f, 2f, 4f };

		private readonly GuiManager _guiManager;
		private readonly DataCenter _dataCenter;
		private readonly ISharedLogic _logic;

		private IReplayDataProvider _replayData;
		private string _aggressorName;
		private string _backButtonCaption;
		private LoadingQueue _queue;
		private ScreenLoading _screenLoading;
		private LoadLocationTask _loadLocationTask;
		private InitBattleEffectManagerTask _effectsTask;
		private InitBattleTask _initBattleTask;
		private BattleVisualizer _battleVisualizer;
		private BattleTimeManager _timeManager;
		private ScreenReplay _screenReplay;
		private Coroutine _replayCoroutine;

		public ReplayManager(GuiManager guiManager, DataCenter dataCenter, ISharedLogic logic)
		{
			_guiManager = guiManager;
			_dataCenter = dataCenter;
			_logic = logic;
		}

		public event Action End;
		public event Action Error;
		public event Action BattleStarted;
		public event Action BattleCanceled;

		/// <summary>
		/// backButtonCaption names where leaving the replay leads; aggressorName is shown as the
		/// attacker.
		/// </summary>
		public void Init(IReplayDataProvider replayData, string backButtonCaption, string aggressorName)
		{
			_replayData = replayData;
			_aggressorName = aggressorName;
			_backButtonCaption = backButtonCaption;
			// The replay's location takes the place of the base's: the base's item views go, and
			// GameStateManager builds them again from the map model when the replay ends.
			_dataCenter.MapView.Dispose();

			if (BattleStarted != null)
				BattleStarted();

			Load();
		}

		private void Load()
		{
			_queue = new LoadingQueue();
			var preload = new ExtractPreloadDataTask(_replayData);
			var units = new LoadUnitPrefabsTask(_replayData, preload);
			var mapItems = new LoadMapItemPrefabsTask(_replayData);
			_effectsTask = new InitBattleEffectManagerTask(preload, units, mapItems);
			_loadLocationTask = new LoadLocationTask(_replayData);
			_initBattleTask = new InitBattleTask(_replayData, mapItems, _effectsTask);

			_queue.Add(_loadLocationTask);
			_queue.Add(preload);
			_queue.Add(units);
			_queue.Add(mapItems);
			_queue.Add(_effectsTask);
			_queue.Add(_initBattleTask);
			_queue.Complete += OnQueueComplete;
			_queue.Error += OnQueueError;

			_screenLoading = _guiManager.TryGet<ScreenLoading>() ?? _guiManager.Show<ScreenLoading>(DisplayMode.FullscreenModal);
			_screenLoading.SetProgressProvider(_queue);
			_queue.Start();
		}

		private void OnQueueComplete(LoadingQueue queue)
		{
			_queue = null;
			// The replay screen comes after the loading screen, which closes the others.
			_screenReplay = _guiManager.Show<ScreenReplay>(DisplayMode.MainMenu);
			_screenReplay.Setup(_backButtonCaption);
			_screenReplay.ReplayAgain += OnReplayAgain;
			_screenReplay.ExitReplay += OnExitReplay;
			CloseLoadingScreen();

			_battleVisualizer = _initBattleTask.BattleVisualizer;
			_battleVisualizer.BattleEnded += OnBattleEnded;
			// Nothing is tapped in a replay: the recorded actions are the only input.
			_battleVisualizer.BattleTool.LockBattleActions = true;

			_timeManager = new BattleTimeManager(ReplaySpeeds);
			var squads = new List<Squad>();
			for (int i = 0; i < State.instance.squads.length; i++)
				squads.Add((Squad) State.instance.squads[i]);
			_screenReplay.Init(_replayData.BattleDuration, _aggressorName, squads, _timeManager);

			_replayCoroutine = _effectsTask.EffectManager.StartCoroutine(PlayActions());
		}

		/// <summary>
		/// Runs each recorded action at its battle time. The visualizer moves the simulation on by
		/// the frame's time; an action due before the next frame is executed now, after the
		/// simulation is brought to its exact time (the simulation runs in 100 ms steps, so the
		/// recorded times are reached exactly).
		/// </summary>
		private IEnumerator PlayActions()
		{
			var actions = new List<ActionEntry>(_replayData.ReplayActions);
			actions.Sort((a, b) => a.time - b.time);
			int next = 0;
			// The clock counts the frame the battle was loaded in, as the visualizer's does; the
			// actions begin in the next frame, once the effect manager made in this one has started.
			float clock = Time.deltaTime * 1000f;
			yield return null;
			while (next < actions.Count && State.instance != null && !_battleVisualizer.IsBattleEnded)
			{
				float frame = Time.deltaTime * 1000f;
				clock += frame;
				while (next < actions.Count && actions[next].time <= clock + frame)
				{
					var action = actions[next++];
					State.instance.update(action.time);
					State.instance.execute(action.name, action.posX, action.posY, action.arg);
				}
				yield return null;
			}
			_replayCoroutine = null;
		}

		private void OnQueueError(ILoadingTask task)
		{
			Debug.LogError("Replay loading failed: " + task.ErrorCode);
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
			_screenReplay.ShowReplayFinishedMenu();
		}

		private void OnReplayAgain()
		{
			ReleaseBattle();
			CloseReplayScreen();
			Load();
		}

		private void OnExitReplay()
		{
			if (End != null)
				End();
		}

		private void CloseLoadingScreen()
		{
			if (_screenLoading != null)
			{
				_guiManager.Close(_screenLoading);
				_screenLoading = null;
			}
		}

		private void ReleaseBattle()
		{
			if (_queue != null)
			{
				_queue.StopImmediately();
				_queue = null;
			}
			CloseLoadingScreen();
			if (_replayCoroutine != null)
			{
				_effectsTask.EffectManager.StopCoroutine(_replayCoroutine);
				_replayCoroutine = null;
			}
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
			if (_loadLocationTask != null)
			{
				if (_loadLocationTask.Location != null)
					UnityEngine.Object.Destroy(_loadLocationTask.Location);
				_loadLocationTask.Stop();
				_loadLocationTask = null;
			}
		}

		public void Uninit()
		{
			ReleaseBattle();
			CloseReplayScreen();
		}

		private void CloseReplayScreen()
		{
			if (_screenReplay != null)
			{
				_screenReplay.ReplayAgain -= OnReplayAgain;
				_screenReplay.ExitReplay -= OnExitReplay;
				_guiManager.Close(_screenReplay);
				_screenReplay = null;
			}
		}
	}
}
