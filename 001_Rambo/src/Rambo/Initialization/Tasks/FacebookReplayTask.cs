/*
 * Runs as a loading task that checks whether the app was opened from a Facebook app link pointing
 * at a battle replay, and if so downloads and plays that replay before loading goes on. Start
 * sends the app-link result through the static FacebookDeepLinkHandler. Its callback is
 * LoadReplayOrFinishTask for the first result and ReloadAppOnReplay for every later one, so a
 * later link reloads the app instead of loading a second replay. A parsed battle id is fetched
 * with LoadReplayRequest, and the GuiManager turns the response into a replay played by
 * ReplayManager or into a dialog. The task completes when the replay ends, the dialog closes or
 * there is nothing to replay; request and replay errors raise Error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Facebook.Unity;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Battle.Initialization;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class FacebookReplayTask : ITask<ILoadingTask>, ILoadingTask
	{
		private readonly GuiManager _guiManager;
		private readonly InitDataCenterTask _dataCenterTask;

		private readonly InitSharedLogicTask _sharedLogicTask;
		private readonly LoadingQueue _queue;

		private ReplayManager _replayManager;
		private LoadReplayRequest _loadReplayRequest;
		private string _battleId;
		private string _attackerName;

		public FacebookReplayTask(InitDataCenterTask dataCenterTask, InitSharedLogicTask sharedLogicTask, GuiManager guiManager, LoadingQueue queue)
		{
			_queue = queue;
			_dataCenterTask = dataCenterTask;
			_sharedLogicTask = sharedLogicTask;
			_guiManager = guiManager;
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }

		public int Priority { get; protected set; }
		public int Weight { get { return 2; } }

		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "FBSR"; } }

		public void Start()
		{
			// The callback is set before GetAppLink is called, so the first result reaches the
			// first-load handler.
			FacebookDeepLinkHandler.SetCallback(LoadReplayOrFinishTask);
			if (FB.IsInitialized)
			{
				FB.GetAppLink(FacebookDeepLinkHandler.Handler);
			}
			else
			{
				// Without an initialized Facebook SDK no link can be read, so the task completes
				// at once.
				OnTaskComplete();
			}
		}

		private void OnTaskComplete()
		{
			// Clearing _battleId and setting _done tells ReloadAppOnReplay that loading has
			// finished, so any later link that carries a battle id reloads the app.
			_battleId = null;
			_done = true;
			if (Complete != null)
				Complete(this);
		}

		private void OnTaskError()
		{
			if (Error != null)
				Error(this);
		}

		/// <summary>
		/// Because this is static, all instances share it and it outlives any single task; a link
		/// whose id equals it is skipped.
		/// </summary>
		private static string _lastBattleId;

		private bool _done;
		/// <summary>
		/// Handles link results that arrive after the first one. The out arguments overwrite
		/// _battleId even when parsing fails, which is why the previous id is saved first. For
		/// example, previous "42" and new "42" while loading is still running does nothing, while
		/// new "43" reloads.
		/// </summary>
		private void ReloadAppOnReplay(IResult fbResult)
		{
			if (!string.IsNullOrEmpty(fbResult.Error))
				return;

			if (string.IsNullOrEmpty(fbResult.RawResult))
				return;

			Debug.Log("Facebook deep link (ReloadAppOnReplay): " + fbResult.RawResult);
			var previousBattleId = _battleId;
			if (TryParseReplayData(fbResult.RawResult, out _battleId, out _attackerName))
			{
				if (_done || (previousBattleId != null && previousBattleId != _battleId))
				{
					GameStateManager.ReloadApp("facebook og replay");
				}
			}
		}

		private void LoadReplayOrFinishTask(IResult fbResult)
		{
			// The handler is switched first, so every later result goes to ReloadAppOnReplay, even
			// one that arrives while this one is still being handled.
			FacebookDeepLinkHandler.SetCallback(ReloadAppOnReplay);
			if (!string.IsNullOrEmpty(fbResult.Error))
			{
				OnTaskError();
				return;
			}
			else if (string.IsNullOrEmpty(fbResult.RawResult))
			{
				OnTaskComplete();
				return;
			}

			Debug.Log("Facebook deep link (LoadReplayOrFinishTask): " + fbResult.RawResult);
			if (TryParseReplayData(fbResult.RawResult, out _battleId, out _attackerName))
			{
				Debug.Log(string.Format("Successfully parsed data. battleId = {0}, attackerName = {1}", _battleId, _attackerName));
				// A link for the battle loaded most recently completes the task without
				// downloading it again.
				if (_lastBattleId == _battleId)
				{
					Debug.Log("Same battleId as last one. Skipping task");
					OnTaskComplete();
				}
				else
				{
					_lastBattleId = _battleId;
					LoadReplayData(_battleId);
				}
			}
			else 
			{
				Debug.Log("Could not parse replay data");
				OnTaskComplete();
			}
		}

		private void LoadReplayData(string battleId)
		{
			Debug.Log("Loading replay " + battleId);
			_loadReplayRequest = new LoadReplayRequest(battleId);
			_loadReplayRequest.Complete += OnLoadingReplayComplete;
			_loadReplayRequest.Error += OnLoadingReplayError;
			_loadReplayRequest.Start();
		}

		private void OnLoadingReplayComplete(HttpRequest request)
		{
			Debug.Log("Replay loaded");
			_loadReplayRequest.Complete -= OnLoadingReplayComplete;
			_loadReplayRequest.Error -= OnLoadingReplayError;
			IReplayDataProvider dataProvider;
			// With no dialog returned, dataProvider is used to start the replay; otherwise the
			// task completes only once the dialog is closed.
			var dialog = _guiManager.DeserializeReplayOrShowDialog(request.ResponseBody, out dataProvider);
			if (dialog == null)
				StartReplay(dataProvider);
			else
				dialog.OnCloseCallback += OnTaskComplete;
		}

		private void OnLoadingReplayError(HttpRequest request)
		{
			_loadReplayRequest.Complete -= OnLoadingReplayComplete;
			_loadReplayRequest.Error -= OnLoadingReplayError;
			OnTaskError();
		}

		private bool TryParseReplayData(string uri, out string battleId, out string attacker)
		{
			var result = new Dictionary<string, string>();
			var isQueryString = false;
			StringBuilder key = null, value = null;
			try
			{
				foreach (var ch in uri)
				{
					if (isQueryString)
					{
						if (ch == '&')
						{
							result[key.ToString()] = value.ToString();
							key = new StringBuilder();
							value = null;
						}
						else if (ch == '=')
						{
							value = new StringBuilder();
						}
						else
						{
							if (value == null)
								key.Append(ch);
							else
								value.Append(ch);
						}
					}
					else if (ch == '?')
					{
						isQueryString = true;
						key = new StringBuilder();
					}
				}
				// The last pair has no trailing '&', so it is stored here; a trailing key with no
				// '=' is dropped.
				if (key != null && value != null)
					result[key.ToString()] = value.ToString();
				battleId = result.ContainsKey("battleId") ? result["battleId"] : null;
				// Padding '=' may arrive encoded as %3D and is restored before Base64 decoding to
				// UTF-8 text. Invalid Base64 throws, and the catch then fails the whole parse even
				// if battleId was found.
				attacker = result.ContainsKey("attacker") 
					? Encoding.UTF8.GetString(Convert.FromBase64String(result["attacker"].Replace("%3D", "="))) 
					: null;
				// Success depends only on battleId; a missing attacker just leaves the name null.
				return battleId != null;
			}
			catch(Exception ex)
			{
				Debug.LogWarning(string.Format("Error parsing replay data:\n{0}\n{1}\n{2}", ex.GetType(), ex.Message, ex.StackTrace));
				battleId = null;
				attacker = null;
			}
			return false;
		}

		private void StartReplay(IReplayDataProvider dataProvider)
		{
			// The replay is built from the data center and shared logic. On End the task
			// completes; on Error the manager is torn down and the task reports an error.
			_replayManager = new ReplayManager(_guiManager, _dataCenterTask.DataCenter, _sharedLogicTask.Logic);
			_replayManager.End += OnReplayComplete;
			_replayManager.Error += UninitReplayManager;
			_replayManager.Error += OnTaskError;
			_replayManager.Init(dataProvider, Locale.TryGet("exit_dialog_title"), _attackerName);
		}

		public void Stop()
		{
			UninitReplayManager();
		}

		/// <summary>
		/// Unsubscribes and uninitializes any replay manager and stops any pending replay request,
		/// so Stop is harmless in every state.
		/// </summary>
		private void UninitReplayManager()
		{
			if (_replayManager != null)
			{
				_replayManager.Error -= UninitReplayManager;
				_replayManager.Error -= OnTaskError;
				_replayManager.Uninit();
				_replayManager = null;
			}
			if (_loadReplayRequest != null)
				_loadReplayRequest.Stop();
			_loadReplayRequest = null;
		}

		private void OnReplayComplete()
		{
			UninitReplayManager();

			// A loading screen bound to the queue is shown before completing, so progress of the
			// remaining tasks is visible after the replay.
			var loadingScreen = _guiManager.Show<ScreenLoading>(default(DisplayMode), true);
			loadingScreen.SetProgressProvider(_queue, false);

			OnTaskComplete();
		}

		/// <summary>
		/// Gives GetAppLink one fixed Handler while the target callback can be swapped; when no
		/// callback is set, results are dropped.
		/// </summary>
		private static class FacebookDeepLinkHandler
		{
			private static FacebookDelegate<IResult> _callback;

			public static void SetCallback(FacebookDelegate<IResult> callback)
			{
				_callback = callback;
			}

			public static void Handler(IResult result)
			{
				if (_callback != null)
					_callback(result);
			}
		}
	}
}
