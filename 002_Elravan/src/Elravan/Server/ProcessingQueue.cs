using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.SharedLogic;
using UnityEngine;

namespace Elravan.Server
{
	/// <summary>
	/// Runs the client's server tasks one at a time, in the order they were asked for: init,
	/// batches of the commands the client ran, server commands and room switches. Commands added
	/// while auto sending is on go out in the next batch at once. A server command or a switch is
	/// preceded by a batch of whatever commands are waiting, so the server sees them first. Every
	/// reply (or failure) is reported to the processing listener.
	/// </summary>
	public class ProcessingQueue
	{
		private class Entry
		{
			public IProcessingTask Task;
			public UrlType Type;
		}

		private readonly string _userId;
		private readonly string _authKey;
		private readonly BatchStorage _batchStorage = new BatchStorage();
		private readonly Queue<Entry> _queue = new Queue<Entry>();

		private string _sessionId;
		private Entry _current;
		private SendBatchTask _waitingBatch;
		private bool _autoSending = true;
		private global::Server.IProcessingListener _listener;

		public ProcessingQueue(string userId, string authKey)
		{
			_userId = userId;
			_authKey = authKey;
		}

		/// <summary>
		/// Raised after each batch that went through, and after each server command that did.
		/// </summary>
		public event Action<IProcessingTask> BatchTaskComplete;

		public event Action<IProcessingTask> ProcessingTaskError;

		public event Action<IProcessingTask> SwitchRoomTaskStarted;

		public event Action<IProcessingTask> SwitchRoomTaskComplete;

		/// <summary>
		/// With newSession set, the old session id and any commands still waiting are dropped.
		/// </summary>
		public SendInitTask SendInit(bool newSession, string logicBuildId)
		{
			if (newSession)
			{
				_sessionId = null;
				_batchStorage.Clear();
			}
			var task = new SendInitTask(_userId, _authKey, logicBuildId);
			Enqueue(task, UrlType.Init);
			return task;
		}

		public void SetSessionId(string sessionId)
		{
			_sessionId = sessionId;
		}

		public void SetAutoSending(bool autoSending)
		{
			_autoSending = autoSending;
		}

		public void SetProcessingListener(global::Server.IProcessingListener listener)
		{
			_listener = listener;
		}

		public void AddBatchItem(BatchItem item)
		{
			_batchStorage.Add(item);
			// A batch still waiting in the queue will take this command too.
			if (_autoSending && (_waitingBatch == null || !_queue.Any(e => e.Task == _waitingBatch)))
			{
				_waitingBatch = SendBatch();
			}
		}

		/// <summary>
		/// A batch sent without force and with nothing waiting completes without a request. Setup
		/// runs before the task is queued, so handlers it adds see a completion that comes at once.
		/// </summary>
		public SendBatchTask SendBatch(bool force = false, Action<SendBatchTask> setup = null)
		{
			var task = new SendBatchTask(_sessionId, _batchStorage, unsent: false, force: force);
			if (setup != null)
			{
				setup(task);
			}
			Enqueue(task, UrlType.Batch);
			return task;
		}

		public ServerCommandTask SendServerCommand(ServerCommandTask.GetServerCommandParams getParams, string name, string @params, Action<ServerCommandTask> setup = null)
		{
			SendBatch();
			var task = new ServerCommandTask(_sessionId, getParams, name, @params);
			if (setup != null)
			{
				setup(task);
			}
			Enqueue(task, UrlType.ServerCommand);
			return task;
		}

		public SendSwitchTask SendSwitch(string mapId, bool isNpc = false)
		{
			SendBatch();
			var task = new SendSwitchTask(_sessionId, mapId, isNpc);
			task.Started += t =>
			{
				if (SwitchRoomTaskStarted != null)
					SwitchRoomTaskStarted(t);
			};
			Enqueue(task, UrlType.SwitchRoom);
			return task;
		}

		/// <summary>
		/// Keeps the session alive: an empty batch, forced so that it reaches the server.
		/// </summary>
		public void SendPing()
		{
			SendBatch(true);
		}

		/// <summary>
		/// Stops the running task and drops the queued ones; no event is raised afterwards.
		/// </summary>
		public void Uninit()
		{
			var current = _current;
			_current = null;
			_queue.Clear();
			_waitingBatch = null;
			if (current != null)
			{
				current.Task.Stop();
			}
			BatchTaskComplete = null;
			ProcessingTaskError = null;
			SwitchRoomTaskStarted = null;
			SwitchRoomTaskComplete = null;
			_listener = null;
		}

		private void Enqueue(IProcessingTask task, UrlType type)
		{
			var entry = new Entry { Task = task, Type = type };
			task.Complete += t => OnTaskDone(entry, true);
			task.Error += t => OnTaskDone(entry, false);
			_queue.Enqueue(entry);
			StartNext();
		}

		private void StartNext()
		{
			if (_current != null || _queue.Count == 0)
			{
				return;
			}
			_current = _queue.Dequeue();
			_current.Task.Start();
		}

		private void OnTaskDone(Entry entry, bool success)
		{
			if (entry != _current)
			{
				return;
			}
			_current = null;

			if (_listener != null && entry.Task.Response != null)
			{
				_listener.ProcessingAction(entry.Type);
			}

			if (success)
			{
				switch (entry.Type)
				{
					case UrlType.Batch:
					case UrlType.ServerCommand:
						if (BatchTaskComplete != null)
							BatchTaskComplete(entry.Task);
						break;
					case UrlType.SwitchRoom:
						if (SwitchRoomTaskComplete != null)
							SwitchRoomTaskComplete(entry.Task);
						break;
				}
			}
			else
			{
				Debug.LogWarning(entry.Type + " task failed: " + (entry.Task.Result != null ? entry.Task.Result.Error.ToString() : "no result"));
				if (ProcessingTaskError != null)
					ProcessingTaskError(entry.Task);
			}

			StartNext();
		}
	}
}
