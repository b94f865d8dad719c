/*
 * Obtains the initial world state, either from local JSON when Config.UseLocalState is set or by
 * sending the init request through the processing queue. On success it exposes WorldState as
 * serialized JSON with the session id, A/B groups and clan data, syncs the shared logic's clock,
 * and gives the session id to the processing queue. On a remote failure it records the ServerError
 * for IServerErrorProvider callers and may clear auth data or show an under-attack message instead
 * of raising Error.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Configuration;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class GetWorldTask : ITask<ILoadingTask>, ILoadingTask, IServerErrorProvider
	{
		private readonly InitSharedLogicTask _logicTask;
		private readonly IProcessingProvider _processingTask;
		private readonly IAuthMangerTask _authTask;

		private string _localState;

		private SendInitTask _initTask;
		private ServerError _serverError;

		public GetWorldTask(InitSharedLogicTask logicTask, IProcessingProvider processingTask, IAuthMangerTask authTask, string localState = null)
		{
			_logicTask = logicTask;
			_processingTask = processingTask;
			_authTask = authTask;
			_localState = localState;
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }

		public int Priority { get; protected set; }
		public int Weight { get { return 10; } }

		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "GW"; } }

		public ServerError ServerError
		{
			get { return _serverError; }
		}
		public IProcessingTask ServicesTask
		{
			get { return _initTask; }
		}

		public string SessionId { get; private set; }
		public string WorldState { get; private set; }
		public string ClanData { get; private set; }
		public string[] AbGroup { get; private set; }

		public void Start()
		{
			if (Config.Instance.UseLocalState)
			{
				LoadLocalState(_localState);
			}
			else
			{
				LoadRemoteState();
			}
		}

		public void Stop()
		{
			if (_initTask != null)
				_initTask.Stop();
		}

		private void LoadLocalState(string localState)
		{
			// A state passed to the constructor takes precedence; otherwise the bundled state
			// asset is loaded, and failing that, the task errors.
			if (string.IsNullOrEmpty(localState))
			{
				var assetState = Resources.LoadAssetAtPath<TextAsset>("Assets/States/state/state.json");
				if (assetState == null)
				{
					Debug.LogWarning("Error loading state!");
					if (Error != null)
						Error(this);
					return;
				}
				localState = assetState.text;
			}
			Debug.LogWarning("Using local state!");
			var stateArg = JsonReader.Deserialize<Dictionary<string, object>>(localState);

			// Only the first entry of "maps" is kept, moved to "map" and given the current user as
			// owner and id 0; "data" becomes "self" and "services" is dropped.
			var maps = (Dictionary<string, object>[])stateArg["maps"];
			stateArg.Remove("maps");
			stateArg["map"] = maps[0];

			var map = stateArg["map"] as Dictionary<string, object>;
			// The owner is -1 when no auth data exists; int.Parse throws if UserId is not numeric.
			int owner = -1;
			if (_authTask != null && _authTask.AuthManager != null && _authTask.AuthManager.AuthData != null)
			{
				owner = int.Parse(_authTask.AuthManager.AuthData.UserId);
			}
			map["owner"] = owner;
			map["id"] = 0;

			stateArg["self"] = stateArg["data"];
			var self = stateArg["self"] as Dictionary<string, object>;
			self["userId"] = owner;
			self["primaryMap"] = 0;
			self["currentBattle"] = new Dictionary<string, object>();
			
			stateArg.Remove("data");
			stateArg.Remove("services");

			WorldState = JsonWriter.Serialize(stateArg);
			// Local mode syncs the clock to 0 and uses no A/B groups.
			_logicTask.Logic.TimeProvider.Sync(0);
			AbGroup = new string[0];
			if (Complete != null)
				Complete(this);
		}

		private void LoadRemoteState()
		{
			// The init task is kept so Stop can cancel it; its result arrives through the two
			// handlers.
			_initTask = _processingTask.ProcessingQueue.SendInit(true, _logicTask.Logic.GetBuildId());
			_initTask.Complete += OnInitComplete;
			_initTask.Error += OnInitError;
		}

		private void OnInitComplete(IProcessingTask task)
		{
			task.Complete -= OnInitComplete;
			task.Error -= OnInitError;

            WorldState = JsonWriter.Serialize(task.Response["state"]);
			SessionId = (string)task.Response["sessionId"]; 
			_processingTask.ProcessingQueue.SetSessionId(SessionId);
			// The time must arrive as a boxed long, or this cast throws.
			_logicTask.Logic.TimeProvider.Sync((long)task.Response["time"]);
			// abGroup is optional; an empty array means AbGroup is never null after success.
			AbGroup = task.Response.ContainsKey("abGroup") 
				? (string[])task.Response["abGroup"] 
				: new string[0];
            UncaughtExceptionManager.CurrentSessionInfo.SessionId = SessionId;
            UncaughtExceptionManager.SaveSessionInfo();
            GameStateManager.UseNotifications(task);
            object clanObj;
            // Without a "clan" entry, ClanData stays null.
            if (task.Response.TryGetValue("clan", out clanObj))
            {
                ClanData = JsonWriter.Serialize(clanObj);
            }
            

			if (Complete != null)
				Complete(this);
		}

		private void OnInitError(IProcessingTask task)
		{
			task.Complete -= OnInitComplete;
			task.Error -= OnInitError;
			// Only UnderAttack clears this, because it shows its own message; in that case Error
			// is not raised and the task neither completes nor fails.
			var needDialog = true;
			if (task.Result != null)
			{
				switch (task.Result.Error)
				{
					case ServerError.PasswordMismatch:
					case ServerError.WrongToken:
						// A wrong password or token clears stored auth data.
						_authTask.AuthManager.Clear();
						break;
					case ServerError.UnderAttack:
						GameStateManager.ShowUnderAttackMessage(task);
						needDialog = false;
						break;
				}
				// The error is recorded for any server result, including codes not listed above.
				_serverError = task.Result.Error;
			}
			if (needDialog && Error != null)
				Error(this);
		}
	}
}
