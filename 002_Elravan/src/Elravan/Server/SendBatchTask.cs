/*
 * Sends queued batch items to the server and reports the outcome through Complete and Error
 * callbacks. SendBatchTask takes the stored items with Consume, sends them as a BatchRequest and
 * reacts to the reply's error code: a hash mismatch triggers one forced resend, a clan lock is
 * retried up to a limit, and anything else fails. SendBatchBeforeTask wraps another
 * IProcessingTask and first sends forced batches until the storage is empty, and only then starts
 * the wrapped task. Both tasks unhook their request handlers before acting on a reply, so each
 * request is answered once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Server.Result;
using Elravan.SharedLogic;
using UnityEngine;

namespace Elravan.Server
{
    /// <summary>
    /// Drains the batch storage before starting the wrapped task; the wrapped task's Complete and
    /// Error are re-raised with this wrapper as the sender.
    /// </summary>
    public class SendBatchBeforeTask : IProcessingTask
    {
        private BatchStorage _batchStorage;

        private string _sessionId;

        private IProcessingTask _task;

        public SendBatchBeforeTask(string sessionId, BatchStorage batchStorage, IProcessingTask task)
        {
            _sessionId = sessionId;
            _batchStorage = batchStorage;

            _task = task;
            _task.Complete += _ =>
            {
                if (Complete != null)
                    Complete(this);
            };
            _task.Error += _ =>
            {
                if (Error != null)
                    Error(this);
            };
        }
        
        /// <summary>
        /// Raised once per batch sent during draining, with the SendBatchTask as its argument,
        /// before the storage is checked again.
        /// </summary>
        public Action<IProcessingTask> BatchComplete;

        public Action<IProcessingTask> Complete { get; set; }
        public Action<IProcessingTask> Error { get; set; }
        public int Priority { get { return 0; } }
        public Dictionary<string, object> Response { get { return _task.Response; } }
        public RequestResult Result { get { return _task.Result; } }

        public void Clear()
        {
            _task.Clear();
        }

        public void Start()
        {
            CheckAndSendBatch();
        }

        private void CheckAndSendBatch()
        {
            // The drain ends only when Count reaches zero; at that point the wrapped task starts.
            if (_batchStorage.Count == 0)
            {
                _task.Start();
                return;
            }

            // force: true makes SendBatchTask send even if its own empty check would otherwise
            // complete at once.
            var batchTask = new SendBatchTask(_sessionId, _batchStorage, unsent: false, force: true);
            batchTask.Complete += _ =>
            {
                if (BatchComplete != null)
                    BatchComplete(batchTask);
                // After each batch completes the storage is checked again, so items added in the
                // meantime are sent before the wrapped task runs.
                CheckAndSendBatch();
            };
            // A failed batch raises Error on the wrapper, and the wrapped task is never started.
            batchTask.Error += _ =>
            {
                if (Error != null)
                    Error(this);
            };
            batchTask.Start();
        }

        /// <summary>
        /// Stop and Clear reach only the wrapped task.
        /// </summary>
        public void Stop()
        {
            _task.Stop();
        }
    }

    /// <summary>
    /// Sends one batch from the storage; with unsent set, failures are reported through Complete
    /// instead of Error.
    /// </summary>
    public class SendBatchTask : IProcessingTask
	{
        private readonly string _sessionId;
        private readonly BatchStorage _batchStorage;
        private readonly bool _unsent;

        private BatchRequest _request;
		private List<BatchItem> _batch;

        private bool _force;

        /// <summary>
        /// Counts ClanLocked replies for this batch; the fifth one ends in the error path.
        /// </summary>
        private int _clanLockedRetries;

        public SendBatchTask(string sessionId, BatchStorage batchStorage, bool unsent, bool force)
		{
            _sessionId = sessionId;
            _batchStorage = batchStorage;
            _unsent = unsent;
            _force = force;
		}

        public Action<IProcessingTask> Complete { get; set; }
        public Action<IProcessingTask> Error { get; set; }

        public int Priority { get { return 0; } }
        public Dictionary<string, object> Response { get; private set; }
        public RequestResult Result { get; private set; }

        /// <summary>
        /// True when the task was built with unsent, meaning errors complete the task rather than
        /// raising Error.
        /// </summary>
        public bool SafeFail { get { return _unsent; } }

        public void Clear()
        {
            if (_request != null)
            {
                ClearRequestEvents(_request);
            }
        }
        
        public void Start()
		{
            // Without force, an empty storage completes the task synchronously with no request
            // sent.
            if (!_force && _batchStorage.Count == 0)
            {
                if (Complete != null)
                    Complete(this);

                return;
            }
            
            _batch = _batchStorage.Consume();

            var sb = new StringBuilder(string.Format("Sending batch ({0}) [", _batch.Count));
            for (var i = 0; i < _batch.Count; i++)
            {
                if (i != 0) sb.Append(",");
                sb.Append(_batch[i].CommandName);
            }
            sb.Append("]");
            Debug.Log(sb);

            // The first request is always unforced; _force only governs the empty check above.
            _request = new BatchRequest(_sessionId, _batch, force:false, unsent:_unsent);
            _request.Complete += OnNormalBatchRequestComplete;
			_request.Error += OnBatchRequestError;
			_request.Start();
		}

        public void Stop()
		{
			if (_request != null)
			{
                ClearRequestEvents(_request);
				_request.Stop();
			}

			_request = null;
			Complete = null;
			Error = null;
		}

        /// <summary>
        /// OnBatchRequestError is also removed from Complete because the hash-mismatch resend
        /// subscribes it there.
        /// </summary>
        private void ClearRequestEvents(HttpRequest request)
        {
            request.Complete -= OnNormalBatchRequestComplete;
            request.Complete -= OnBatchRequestError;
            request.Error -= OnBatchRequestError;
        }

        private void OnNormalBatchRequestComplete(HttpRequest request)
		{
            ClearRequestEvents(request);

            Response = _request.JsonBody;
            // A missing or unparsable JSON body is handled as a failure with UnknownError.
            if (Response == null)
            {
                OnBatchRequestError(request);
                return;
            }

			if (Response.ContainsKey("error"))
			{
                Result = JsonReader.CoerceType<RequestResult>(Response);

                switch (Result.Error)
                {
                // The same items are resent with force: true, and both outcomes of that resend go
                // to the error handler, so this path always finishes as a failure whose log can
                // include the server's message.
                case ServerError.HashMismatch:
                    _request = new BatchRequest(_sessionId, _batch, force: true, unsent: _unsent);
                    _request.Complete += OnBatchRequestError;
                    _request.Error += OnBatchRequestError;
                    _request.Start();
                    break;

                // Example: replies 1 to 4 with ClanLocked each resend the batch; the fifth raises
                // the counter to 5 and fails, keeping ClanLocked as the Result error.
                case ServerError.ClanLocked:
                    _clanLockedRetries++;
                    if (_clanLockedRetries >= 5)
                    {
                        OnBatchRequestError(request);
                        return;
                    }
                    _request = new BatchRequest(_sessionId, _batch, force: false, unsent: _unsent);
                    _request.Complete += OnNormalBatchRequestComplete;
                    _request.Error += OnBatchRequestError;
                    _request.Start();
                    break;

                default:
                    OnBatchRequestError(request);
                    break;
                }
                return;
			}

            // A reply without an error key is a success; ClearConsumed runs here and also on every
            // error path.
            _batchStorage.ClearConsumed();

            if (Complete != null)
                Complete(this);
		}

		private void OnBatchRequestError(HttpRequest request)
		{
            ClearRequestEvents(request);

            // A server-supplied error code is kept; only a missing or None result becomes
            // UnknownError.
            if (Result == null || Result.Error == ServerError.None)
			{
				Result = new RequestResult { Error = ServerError.UnknownError };
			}

            _batchStorage.ClearConsumed();

            // With unsent, the failure is reported as completion and nothing is logged.
            if (_unsent)
            {
                if (Complete != null)
                    Complete(this);
            }
            else
            {
                if (request != null && request.ResponseBody != null)
                {
                    var error = "Send batch error: " + request.ResponseBody;
                    // Any exception while reading the message leaves the log with just the raw
                    // body.
                    try
                    {
                        var response = JsonReader.Deserialize(_request.ResponseBody) as Dictionary<string, object>;
                        if (response.ContainsKey("message"))
                        {
                            var msg = (string)response["message"];
                            error += "\nBatch difference: \n" + msg.Replace("\\n", "\n");
                        }
                    }
                    catch (Exception) { }

                    Debug.LogError(error);
                }
                else
                {
                    Debug.LogWarning("empty response");
                }

                if (Error != null)
                    Error(this);
            }
		}
	}
}
